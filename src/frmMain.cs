using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Diagnostics;
using System.Drawing;
using Branevik.PhotoManager.Classes;
using Branevik.PhotoManager.Controls;
using Branevik.PhotoManager.Forms;
using Branevik.PhotoManager.Properties;
using Branevik.PhotoManager.Shared;
using Branevik.PhotoManager.Controls.UserControls;
using Branevik.Lib.Tra.TraOleNet;

namespace Branevik.PhotoManager 
{
	public partial class frmMain : Form 
	{
		#region Private Fields

		private Branevik.PhotoManager.Controls.UserControls.uc_Search _SearchControl;
		private Branevik.PhotoManager.Controls.UserControls.uc_Settings _SettingsControl;
		private Branevik.PhotoManager.Controls.ExplorerTreeViewWnd _BrowseControl;
		private Branevik.PhotoManager.Controls.PhotoAddendaPanel _PhotoFrames;
		private Branevik.PhotoManager.Controls.WindowsThumbnailPanel windowsThumbnailPanel1;
		/// <summary>
		/// Stays false until the Shown handler has restored the last directory, so
		/// SelectedIndexChanged cannot reload the thumbnails while the form is still being built.
		/// </summary>
		private bool m_IsProgramLoaded = false;
		/// <summary>
		/// Set while a tree selection writes the combo box, so the combo box's own change handler
		/// does not load the same directory a second time.
		/// </summary>
		private bool m_SuspendComboBox = false;
		/// <summary>
		/// Starts true so that selecting the restored node in LoadLastKnownDirectory does not
		/// trigger a load from AfterSelect; Shown clears it and then performs the single load
		/// itself.
		/// </summary>
		private bool m_SuspendBrowse = true;
		private AppraiseItManager m_AppraiseItManager;
		
		// -=[ Declarations ]=-
		private TraToolkit m_Toolkit = null;
		
		#endregion
		#region Constructor

		/// <summary>
		/// This form displays a tree of the computer with image manipulating functionality.
		/// </summary>
		/// <param name="manager">The Appraise-It! manager containing the data being displayed on the form.</param>
		/// <param name="toolkit">The tra toolkit providing Appraise-It! communication.</param>
		public frmMain(AppraiseItManager manager, TraToolkit toolkit) 
		{
			InitializeComponent();

			m_AppraiseItManager = manager;
			m_Toolkit = toolkit;
			// Must run before LoadRootNodes, which fills _BrowseControl, and before the settings
			// and search events below are hooked, because every one of these controls is created
			// here.
			LoadNavigationBar();
			LoadRootNodes();
			LoadRecentHistory();
			LoadPhotoFrames();
			InitializeWindowsThumbnailPanel();

			// -=[ Settings changed events ]=-
			_SettingsControl.OnRecentHistoryCleared += new uc_Settings.RecentHistoryClearedHandler(_SettingsControl_RecentHistoryCleared);
			_SettingsControl.OnThumbnailSizeChanged += new uc_Settings.ThumbnailSizeChangedHandler(_SettingsControl_ThumbnailSizeChanged);
			_SettingsControl.OnThumbnailCountChanged += new uc_Settings.ThumbnailCountPerPageChangedHandler(_SettingsControl_OnThumbnailCountChanged);
			_SettingsControl.OnSortByOptionsChanged += new uc_Settings.SortByOptionChangedHandler(_SettingsControl_OnSortByOptionsChanged);

			// -=[ Search control changed the results ]=-
			_SearchControl.OnSearchResults_SelectionChanged += new uc_Search.SearchResultsSelectedEventHandler(_SearchControl_OnSearchResults_SelectionChanged);
		}
		#endregion
		#region BaseClass Overrides

		/// <summary>
		/// Dispose of the objects.
		/// </summary>
		/// <param name="disposing">Whether or not to dispose of the specified objects.</param>
		protected override void Dispose(bool disposing) 
		{
			if (disposing)
			{
				// -=[ Controls ]=-
				if (_BrowseControl != null)
				{
					_BrowseControl.Dispose();
				}
				if (_SettingsControl != null) 
				{
					_SettingsControl.Dispose();
				}
				if (_SearchControl != null) 
				{
					_SearchControl.Dispose();
				}
				if (_PhotoFrames != null) 
				{
					_PhotoFrames.Dispose();
				}
				if (windowsThumbnailPanel1 != null) 
				{
					windowsThumbnailPanel1.Dispose();
				}
				// -=[ Other ]=-
				if (this.m_Toolkit != null) 
				{
					m_Toolkit.Dispose();
				}
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion
		#region Private/Protected Methods
		/// <summary>
		/// Sorting option changed.
		/// </summary>
		/// <param name="sender">Sender class.</param>
		private void _SettingsControl_OnSortByOptionsChanged(object sender)
		{
			try
			{
				// The panel is rebuilt instead of being re-sorted in place, so every reload here
				// starts from a new panel with the current settings.
				InitializeWindowsThumbnailPanel();
				windowsThumbnailPanel1.LoadDirectory(cbRecentHistory.Text);
			}
			catch(Exception exp)
			{
				ErrorHandlers.HandleException(this, exp);
			}
		}
		/// <summary>
		/// Initialize the windows thumbnail panel on the front form.
		/// </summary>
		private void InitializeWindowsThumbnailPanel()
		{
			// Every reload discards the old panel. It has to be removed from thumbnailPanel before
			// it is disposed, or a disposed control would stay in the container.
			if (windowsThumbnailPanel1 != null)
			{
				thumbnailPanel.Controls.Remove(windowsThumbnailPanel1);
				windowsThumbnailPanel1.Dispose();
			}
			Cursor = Cursors.Default;
			StatusText = "Ready.";
			windowsThumbnailPanel1 = new WindowsThumbnailPanel(this);
			try
			{
				windowsThumbnailPanel1.AllowDrop = true;
				windowsThumbnailPanel1.ErrorMessage = null;
				windowsThumbnailPanel1.ErrorMessageVisible = false;
				windowsThumbnailPanel1.IsWorkComplete = false;
				// Range is set during setup but replaced by None further down, so the panel always
				// starts with no multi-select; Ctrl and Shift switch it on only while they are
				// held.
				windowsThumbnailPanel1.Multiselect = WindowsThumbnailPanel.MultiSelectType.Range;
				windowsThumbnailPanel1.TabIndex = 0;
				windowsThumbnailPanel1.Dock = DockStyle.Fill;
				windowsThumbnailPanel1.InitializeAppraiseItManager(m_AppraiseItManager);
				windowsThumbnailPanel1.OnPanelLoadingComplete += new WindowsThumbnailPanel.PanelLoadingCompleteEventHandler(windowsThumbnailPanel1_OnPanelLoadingComplete);
				windowsThumbnailPanel1.Multiselect = WindowsThumbnailPanel.MultiSelectType.None;
				thumbnailPanel.Controls.Add(windowsThumbnailPanel1);
			}
			catch (Exception)
			{
				windowsThumbnailPanel1.Dispose();
				throw;
			}
		}
		private System.Drawing.Size GetWindowsThumbnailPanelSize()
		{
			int height = this.pnlNavigation.Height;
			int x = this.pnlNavigation.Location.X + this.pnlNavigation.Width + 5;
			int width = this.pnlPhotoAddenda.Location.X - x;
			return new Size(width-5, height);
		}

		/// <summary>
		/// Public so other controls can force a full reload of the current directory. It rebuilds
		/// the panel the same way F5 does.
		/// </summary>
		public void RefreshThumbnails()
		{
			InitializeWindowsThumbnailPanel();
			windowsThumbnailPanel1.LoadDirectory(cbRecentHistory.Text);
		}
		/// <summary>
		/// Reads the avaiable logical drives and their sub directories and puts
		/// them in the tree view.
		/// </summary>
		private void LoadRootNodes() 
		{
			ShellItem myComputer = new ShellItem();
			try
			{
				TreeNode computerItem = new TreeNode();
				computerItem.Name = myComputer.DisplayName;
				computerItem.Text = myComputer.DisplayName;
				computerItem.ImageIndex = myComputer.IconIndex;
				computerItem.SelectedImageIndex = myComputer.IconIndex;
				computerItem.Tag = myComputer;

				// The drives are put in nodes before the root node joins the tree. On failure the
				// shell items made so far are disposed, so the tree never holds a partial list.
				List<ShellItem> drives = myComputer.GetSubFolders();
				try
				{
					foreach (ShellItem drive in drives)
					{
						computerItem.Nodes.Add(ExplorerTreeViewWnd.CreateNode(drive));
					}
					// The tree is cleared before the single root is added, so Nodes[0] is always
					// the computer node. SetNewSelectedTreeNode and the Shown handler depend on
					// this.
					_BrowseControl.Nodes.Clear();
					_BrowseControl.Nodes.Add(computerItem);
				}
				catch (Exception)
				{
					foreach (ShellItem drive in drives)
					{
						drive.Dispose();
					}
					throw;
				}
			}
			catch (Exception)
			{
				myComputer.Dispose();
				throw;
			}
		}

		/// <summary>
		/// Creates the search, settings and browse navigation controls.
		/// </summary>
		private void LoadNavigationBar()
		{
			// -=[ Search ]=-
			_SearchControl = new uc_Search(this, m_AppraiseItManager);
			_SearchControl.Dock = DockStyle.Fill;
			
			// -=[ Settings ]=-
			_SettingsControl = new uc_Settings();
			_SettingsControl.Dock = DockStyle.Fill;

			// -=[ Browse ]=-
			_BrowseControl = new ExplorerTreeViewWnd();
			_BrowseControl.Dock = DockStyle.Fill;
			_BrowseControl.BorderStyle = BorderStyle.FixedSingle;
			_BrowseControl.AfterSelect += new TreeViewEventHandler(_BrowseControl_AfterSelect);
		}

		/// <summary>
		/// Load and reopen the previous known window state.
		/// </summary>
		private void LoadLastKnownWindowState()
		{
			if ( Settings.Default.MainFormWindowMaximized )
			{
				this.WindowState = FormWindowState.Maximized;
			}
			else
			{
				// Size and location apply only when the form was not maximized at close, because
				// the bounds of a maximized window are not the ones to restore.
				this.Size = Settings.Default.MainFormWindowSize;
				this.Location = Settings.Default.MainFormWindowLocation;
			}
		}

		/// <summary>
		/// Loads the recently visited folders into the combox box.
		/// </summary>
		private void LoadRecentHistory()
		{
			// -=[ A string as an array ]=-
			string[] recentList = Settings.Default.RecentlyHistoryList.Split(';');
			// Each saved entry is "directory|treePath", with entries ending in ';'. The trailing
			// ';' yields an empty last item, which the Exists check skips. Folders that no longer
			// exist are dropped silently.
			foreach (string item in recentList)
			{
				string[] line = item.Split('|');
				if (System.IO.Directory.Exists(line[0]))
				{
					this.cbRecentHistory.Items.Add(line[0]);
				}
			}
		}

		/// <summary>
		/// Creates the photo addenda frame on the right side of the window.
		/// </summary>
		private void LoadPhotoFrames()
		{
			_PhotoFrames = new PhotoAddendaPanel(m_AppraiseItManager, m_Toolkit);
			try
			{
				_PhotoFrames.Dock = DockStyle.Fill;
				this.pnlPhotoAddenda.Controls.Add(_PhotoFrames);
			}
			catch (Exception)
			{
				_PhotoFrames.Dispose();
				throw;
			}
		}
		#endregion
		#region Events
		#region General
		/// <summary>
		/// Launch the help file.
		/// </summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="e">Properties of the event.</param>
		void btnHelp_Click(object sender, EventArgs e)
		{
			try
			{
				LaunchHelp();
			}
			catch(Exception exp)
			{
				ErrorHandlers.HandleException(this, exp);
			}
		}
		/// <summary>
		/// Opens up the browse control.
		/// </summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="e">Properties of the event.</param>
		void btnBrowse_Click(object sender, System.EventArgs e)
		{
			try
			{				
				// HideAllNavigationControls re-checks the sender right after, so the button ends
				// up checked whatever this toggle did.
				btnBrowse.Checked = !btnBrowse.Checked;
				HideAllNavigationControls(sender);
				this.pnlNavigation.Controls.Add(_BrowseControl);
				InitializeWindowsThumbnailPanel();
				windowsThumbnailPanel1.LoadDirectory(cbRecentHistory.Text);
			}
			catch(Exception exp)
			{
				ErrorHandlers.HandleException(this, exp);
			}
		}
		/// <summary>
		/// Opens up the search control.
		/// </summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="e">Properties of the event.</param>
		void btnSearch_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The search view starts with an empty thumbnail panel. Thumbnails appear only
				// after the search control reports a selection.
				InitializeWindowsThumbnailPanel();
				HideAllNavigationControls(sender);
				this.pnlNavigation.Controls.Add(_SearchControl);
				_SearchControl.RefreshSelection();
			}
			catch (Exception exp)
			{
				ErrorHandlers.HandleException(this, exp);
			}
		}
		/// <summary>
		/// Opens up the settings control.
		/// </summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="e">Properties of the event.</param>
		void btnSettings_Click(object sender, EventArgs e)
		{
			try
			{
				HideAllNavigationControls(sender);
				this.pnlNavigation.Controls.Add(_SettingsControl);
			}
			catch (Exception exp)
			{
				ErrorHandlers.HandleException(this, exp);
			}
		}
		/// <summary>
		/// This event is thrown when the main form has loaded.  Sets up some values for the user interface
		/// as well as load the user settings from file.
		/// </summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="e">Properties of the event.</param>
		void frmMain_Load(object sender, System.EventArgs e) 
		{
			try
			{
				// -=[ Initialize the version number on the window title ]=-
				Version newVersion = new Version(Application.ProductVersion);
				Text = string.Format("{0} v{1}.{2}", Application.ProductName, newVersion.Major, newVersion.Minor);
				this.pnlNavigation.Controls.Add(_BrowseControl);
				btnBrowse.Checked = true;
				// -=[ Move the window to the last known ]=-
				LoadLastKnownWindowState();
			}
			catch(Exception exp)
			{
				ErrorHandlers.HandleException(this, exp);
			}
		}

		/// <summary>
		/// Saves the position and size of the window to memory before closes the window.
		/// </summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="e">Properties of the event.</param>
		void frmMain_FormClosing(object sender, FormClosingEventArgs e)
		{
			try
			{
				// HasSavedChanges is set true in Shown and is not changed anywhere on this form.
				// The transfer prompt therefore appears only if something else has cleared it.
				if (!Settings.Default.HasSavedChanges) 
				{
					// -=[ Ask the user to save the changes done to the file ]=- 
					DialogResult response = MessageBox.Show("Do you want to transfer your changes back to Appraise-It?", "Are you sure?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
					if (response == DialogResult.Yes)
					{
						// -=[ Tranfer to Appraise-It ]=-
						InputEnabled = false;
						try
						{
							m_AppraiseItManager.TransferToAppraisal(m_Toolkit, Settings.Default.AutomaticallyOptimizeImages);
						}
						finally
						{
							InputEnabled = true;
						}
					}
					else if (response == DialogResult.Cancel) 
					{
						// Cancel keeps the form open, but the window settings below are still
						// saved.
						e.Cancel = true;
					}
				}

				// -=[ Save settings ]=-
				Settings.Default.MainFormWindowSize = this.Size;
				Settings.Default.MainFormWindowLocation = this.Location;
				Settings.Default.MainFormWindowMaximized = (this.WindowState == FormWindowState.Maximized);
				Settings.Default.Save();
			}
			catch(Exception exp)
			{
				ErrorHandlers.HandleException(this, exp);
			}
		}
		
		#endregion
		#region Form Loading Events
		/// <summary>
		/// Invoked when the window is shown to the user.
		/// </summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="e">Properties of the event.</param>
		void frmMain_Shown(object sender, System.EventArgs e)
		{
			try
			{
				// -=[ Expand the root node ]=-
				if (_BrowseControl.Nodes.Count > 0) 
				{
					_BrowseControl.Nodes[0].Expand();
				}
				// -=[ Setup icon image list on tree view ]=-
				SystemImageList.SetTVImageList(_BrowseControl.Handle);
                
				Settings.Default.HasSavedChanges = true;

				// -=[ Load the last known directory ]=-
				LoadLastKnownDirectory();
				m_SuspendBrowse = false;

				if (_BrowseControl.SelectedNode != null)
				{
					ShellItem item = (ShellItem)_BrowseControl.SelectedNode.Tag;
					ChangeDirectory( item.Path, _BrowseControl.SelectedNode.FullPath);
				}
				m_IsProgramLoaded = true;
				_BrowseControl.Focus();
			}
			catch(Exception exp)
			{
				ErrorHandlers.HandleException(this, exp);
			}
		}
		/// <summary>
		/// Loads the last known directory from a previous session.
		/// </summary>
		private void LoadLastKnownDirectory()
		{
			// -=[ Change to the last known directory ]=-
			string[] lastUsedDirectory = Settings.Default.LastUsedDirectory.Split('|');
			// Fewer than two parts means no saved directory, including the empty first-run value.
			// In that case nothing is selected and no folder loads on startup.
			if (lastUsedDirectory.Length > 1) 
			{
				cbRecentHistory.Text = lastUsedDirectory[0];
				SetNewSelectedTreeNode(lastUsedDirectory[1]);
			}
		}
		#endregion
		#region Managing Key Events
		/// <summary>
		/// Key has been pressed.
		/// </summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="e">Properties of the event.</param>
		void frmMain_KeyDown(object sender, KeyEventArgs e)
		{
			try
			{	
				if (e.KeyCode == Keys.F5) 
				{
					InitializeWindowsThumbnailPanel();
					windowsThumbnailPanel1.LoadDirectory(cbRecentHistory.Text);
				}
				else if(e.KeyCode == Keys.ControlKey)
				{
					// Multi-select mode lasts only while the key is held. KeyUp sets it back to
					// None for any key released.
					windowsThumbnailPanel1.Multiselect = WindowsThumbnailPanel.MultiSelectType.Selection;
				}
				else if (e.KeyCode == Keys.ShiftKey) 
				{
					windowsThumbnailPanel1.Multiselect = WindowsThumbnailPanel.MultiSelectType.Range;
				}
				else if (e.KeyCode == Keys.F1)
				{
					LaunchHelp();
				}
			}
			catch(Exception exp)
			{
				ErrorHandlers.HandleException(this, exp);
			}
		}

		/// <summary>
		/// Key has been released.
		/// </summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="e">Properties of the event.</param>
		void frmMain_KeyUp(object sender, KeyEventArgs e)
		{
			try
			{
				windowsThumbnailPanel1.Multiselect = WindowsThumbnailPanel.MultiSelectType.None;
			}
			catch(Exception exp)
			{
				ErrorHandlers.HandleException(this, exp);
			}
		}

		/// <summary>
		/// Manage shortcuts.
		/// </summary>
		/// <param name="msg">The message to use to customize the handler.</param>
		/// <param name="keyData">Value of the key.</param>
		/// <example>If(keyData == ctrl + a) SelectAllThumbnails();</example>
		/// <returns>Whether or not the key message was handled.</returns>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			try
			{
				// The shortcut is handled here but still passed on to the base class, so focused
				// controls such as the combo box also receive Ctrl+A and Delete. Delete typed into
				// a text or combo box only edits its text.
				Control target = Control.FromChildHandle(msg.HWnd);
				if (keyData == (Keys.Control | Keys.A))
				{
					windowsThumbnailPanel1.SelectAllThumbnails();
				}
				else if (keyData == Keys.Delete && !(target is TextBoxBase || target is ComboBox)) 
				{
					windowsThumbnailPanel1.DeleteSelectedThumbnails();
				}
			}
			catch (Exception exp)
			{
				ErrorHandlers.HandleException(this, exp);
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}
		#endregion
		#region Explorer Events
		/// <summary>
		/// User clicked on a folder
		/// </summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="e">Properties of the event.</param>
		void _BrowseControl_AfterSelect(object sender, TreeViewEventArgs e)
		{
			try
			{
				if (!m_SuspendBrowse) 
				{
					ShellItem item = (ShellItem)e.Node.Tag;
				   
					// Writing cbRecentHistory.Text in ChangeDirectory can raise
					// SelectedIndexChanged. The flag makes that handler skip its own reload.
					m_SuspendComboBox = true;
					try
					{
						ChangeDirectory( item.Path, e.Node.FullPath);
					}
					finally
					{
						m_SuspendComboBox = false;
					}
				}
			}
			catch (Exception exp) 
			{
				ErrorHandlers.HandleException(this, exp);
			}
		}
		#endregion
		#region Utilities

		/// <summary>
		/// Change the working directory to the given absolute path.
		/// </summary>
		/// <param name="filePath">Absolute path for the new directory.</param>
		/// <param name="treeViewPath">Tree view absolute path to mark in recently visited.</param>
		private void ChangeDirectory(string filePath, string treeViewPath)
		{
			// An empty path, such as from a virtual shell item, changes nothing: no load and no
			// history update.
			if (filePath.Length > 0)
			{
				// -=[ Update the current combo box to the selected node ]=-
				cbRecentHistory.Text =  filePath;
				if (!cbRecentHistory.Items.Contains(filePath))
				{
					cbRecentHistory.Items.Add(filePath);
				}

				// -=[ Initialize the Drive, and create it if it doesn't exist ]=-			
				InitializeWindowsThumbnailPanel();
				windowsThumbnailPanel1.LoadDirectory(filePath);		

				// -=[ Save mapping node with directory on next location ]=-
				StringBuilder builder = new StringBuilder();
				// Every history entry is saved with the current tree path, not the path it was
				// first visited with. LoadRecentHistory reads only the directory part back.
				foreach (string item in cbRecentHistory.Items) 
				{
					builder.Append(string.Format("{0}|{1};", item, treeViewPath));
				}
				Settings.Default.RecentlyHistoryList = builder.ToString();
				Settings.Default.LastUsedDirectory = string.Format("{0}|{1}", filePath, treeViewPath);
			}
		}

		/// <summary>
		/// Launch the help file in the default browser.
		/// </summary>
		private void LaunchHelp()
		{
			Process.Start(Resources.Url_ImageManagerHelp);
		}

		/// <summary>
		/// Sets up the new selected location in the tree node and also
		/// expands the nodes till it gets to the desired location.
		/// </summary>
		/// <param name="inFullNodePath">Tree node path.</param>
		private void SetNewSelectedTreeNode(string inFullNodePath) 
		{
			// The path is split on '\\' and index 0 is skipped, because it names the root node
			// already held in Nodes[0]. Find matches on node Name, which LoadRootNodes and the
			// tree set to the display text that the saved path is made of. A segment that is not
			// found is skipped, and selection stops at the deepest node that matched.
			string[] nodeNames = inFullNodePath.Split('\\');
			TreeNode currentNode = _BrowseControl.Nodes[0];
			for (int i = 1; i < nodeNames.Length; i++) 
			{
				TreeNode[] foundNode = currentNode.Nodes.Find(nodeNames[i], false);
				if (foundNode.Length > 0) 
				{
					currentNode = foundNode[0];
					currentNode.Expand();
				}
			}
			_BrowseControl.SelectedNode = currentNode;
		}
		/// <summary>
		/// Removes all controls from the navigation panel.
		/// </summary>
		private void HideAllNavigationControls(object sender)
		{
			btnBrowse.Checked = false;
			btnSearch.Checked = false;
			btnSettings.Checked = false;
			pnlNavigation.Controls.Clear();
			// The sender must be a ToolStripButton. Any other sender throws here, after the panel
			// has already been cleared.
			((ToolStripButton)sender).Checked = true;
		}
		#endregion
		#region Combo Box Events
		/// <summary>
		/// Check for the Return key
		/// </summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="e">Properties of the event.</param>
		private void cbRecentHistory_KeyDown(object sender, KeyEventArgs e)
		{
			try
			{
				if (e.KeyCode == Keys.Return)
				{
					// -=[ Load the location  ]=-
					InitializeWindowsThumbnailPanel();
					windowsThumbnailPanel1.LoadDirectory(cbRecentHistory.Text);
				}
			}
			catch(Exception exp)
			{
				ErrorHandlers.HandleException(this, exp);
			}
		}
		/// <summary>
		/// Index in the combo box has changed.
		/// </summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="e">Properties of the event.</param>
		private void cbRecentHistory_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				if (m_IsProgramLoaded && !this.m_SuspendComboBox) 
				{
					InitializeWindowsThumbnailPanel();
					windowsThumbnailPanel1.LoadDirectory(cbRecentHistory.Text);
				}
			}
			catch(Exception exp)
			{
				ErrorHandlers.HandleException(this, exp);
			}
		}
		#endregion
		#region Settings Control
		/// <summary>
		/// Invoked when thumbnail count per page changed.
		/// </summary>
		/// <param name="sender">The form sending the event.</param>
		/// <param name="count">Number of thumbnail panels per screen.</param>
		private void _SettingsControl_OnThumbnailCountChanged(object sender, int count)
		{
			try
			{
				// Any shown folder reloads, so its pages are cut again with the new per-page maximum.
				if (windowsThumbnailPanel1.FilesCount > 0) 
				{
					this.RefreshThumbnails();
				}
			}
			catch (Exception exp)
			{
				ErrorHandlers.HandleException(this, exp);
			}
		}

		/// <summary>
		/// User changed the size of the thumbnails.
		/// </summary>
		/// <param name="sender">The form sending the event.</param>
		/// <param name="data">Properties of the event.</param>
		protected void _SettingsControl_ThumbnailSizeChanged(object sender, ThumbnailSizeEventArgs data)
		{
			try
			{
				windowsThumbnailPanel1.ChangeThumbnailSize(data.ThumbnailImageSize);
			}
			catch (Exception exp) 
			{
				ErrorHandlers.HandleException(this, exp);
			}
		}

		/// <summary>
		/// User has requested to clear the history.
		/// </summary>
		/// <param name="sender">The form sending the event.</param>
		protected void _SettingsControl_RecentHistoryCleared(object sender)
		{
			try
			{
				// Only the combo box is cleared here. The saved RecentlyHistoryList is rewritten
				// on the next directory change.
				cbRecentHistory.Items.Clear();
			}
			catch (Exception exp) 
			{
				ErrorHandlers.HandleException(this, exp);
			}
		}
		#endregion
		#region Search Control
		/// <summary>
		/// Listens to the search results control to update the thumbnails on the right side to appropriate using the selected
		/// graphs from the search control.
		/// </summary>
		/// <param name="e">The search control that is sending the event.</param>
		/// <param name="files">A list of files that need to be loaded on the thumbnail panels.</param>
		private void _SearchControl_OnSearchResults_SelectionChanged(object e, List<string> files)
		{
			try
			{
				InitializeWindowsThumbnailPanel();
				windowsThumbnailPanel1.LoadFileList(files);
			}
			catch (Exception exp) 
			{
				ErrorHandlers.HandleException(this, exp);
			}
		}
		#endregion
		/// <summary>
		/// This event is invoked when all of the images in the list have been loaded.
		/// </summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="value">True if all of the thumbnails have been loaded.</param>
		private void windowsThumbnailPanel1_OnPanelLoadingComplete(object sender, bool value)
		{	
			try
			{
				this.FormIsLoaded = value;
			}
			catch (Exception exp)
			{
				ErrorHandlers.HandleException(this, exp);
			}
		}
		#endregion
		#region Public Properties
		/// <summary>
		/// Whether or not all the thumbnails on the form have completed.
		/// </summary>
		public bool FormIsLoaded { get; set; }

		/// <summary>
		/// Gets or sets the status strip label text.
		/// </summary>
		public string StatusText
		{
			get
			{
				return this.statusLabel.Text;
			}
			set
			{
				this.statusLabel.Text = value;
			}
		}

		public bool InputEnabled
		{
			get
			{
				return this.tableLayoutPanel.Enabled;
			}
			set
			{
				this.tableLayoutPanel.Enabled = value;
				// The wait cursor shows while input is disabled, tying the cursor to the enabled
				// state of tableLayoutPanel.
				Cursor = value ? Cursors.Default : Cursors.WaitCursor;
			}
		}
		#endregion
	}

}

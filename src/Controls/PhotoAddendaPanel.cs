using System;
using System.Drawing;
using System.Windows.Forms;
using Branevik.Lib.Tra.TraOleNet;
using System.IO;
using Branevik.PhotoManager;
using Branevik.PhotoManager.Classes;
using Branevik.PhotoManager.Forms;
using Branevik.PhotoManager.Properties;


namespace Branevik.PhotoManager.Controls
{
	public partial class PhotoAddendaPanel : UserControl
	{
		// Hold a reference to the appraise-it manager object, which holds information about the currently opened file.
		private AppraiseItManager m_AppraiseItManager;

		// Hold a reference to the appraisal toolkit.
		private TraToolkit m_Toolkit;

		/// <summary>
		/// Create a new instance of this control.
		/// </summary>
		/// <param name="manager">AppraiseItManager object specifying the current appraisal file.</param>
		public PhotoAddendaPanel (AppraiseItManager manager, TraToolkit toolkit)
		{
			InitializeComponent();

			m_AppraiseItManager = manager;
			m_Toolkit = toolkit;
		}



		/// <summary>
		/// Clean up all resources being used on this user control.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (flowLayoutPanelPhotoFrames != null)
				{
					foreach (Control ctl in flowLayoutPanelPhotoFrames.Controls)
						ctl.Dispose();
				}

				if (components != null)
					components.Dispose();
			}

			base.Dispose(disposing);
		}



		/// <summary>
		/// Update the photo addendum view to reflect the currently selected photo addendum type.
		/// </summary>
		private void UpdateAddendumView()
		{
			// Grab the appropriate photo addendum.
			CAppraisalPhotoAddendum o_Addendum = null;
			// Match by title against the combo's selected text; if two addenda share a title, the
			// first one wins.
			for (int i = 0; i < m_AppraiseItManager.AvailablePhotographAddenda.Count; ++i)
			{
				o_Addendum = m_AppraiseItManager.AvailablePhotographAddenda[i];
				if (o_Addendum.Title == cbPhotoAddendaTitle.Items[cbPhotoAddendaTitle.SelectedIndex].ToString())
					break;

				// Reset on every miss so that finishing the loop without a match leaves null
				// rather than the last addendum.
				o_Addendum = null;
			}


			// Validate the addendum that was found.
			if (o_Addendum == null)
				return;

			// Layout is suspended while the frame controls are rebuilt so the panel lays out once,
			// not once per added frame.
			flowLayoutPanelPhotoFrames.SuspendLayout();

			try
			{
				// Clear the appraisal frames panel, from the end, because disposing a frame removes
				// it from the collection.
				for (int i = flowLayoutPanelPhotoFrames.Controls.Count - 1; i >= 0; i--)
					flowLayoutPanelPhotoFrames.Controls[i].Dispose();

				// The old frames were disposed above; clearing the collection leaves the panel
				// empty before the new frames go in.
				flowLayoutPanelPhotoFrames.Controls.Clear();


				// Iterate over the selected photo addenda's frames, showing each one on the frames panel.
				PhotoAddendaFrameEx new_frame_ex;
				PhotoAddendaFrame new_frame;

				foreach (CAppraisalPhotoFrame o_frame in o_Addendum.Frames)
				{
					// The frame control type follows AllowFrameDescription, so every control in
					// the panel has one type. UpdateChangesToAddendum and
					// OnPhotographDescriptionAdded cast on that same rule.
					if (o_Addendum.AllowFrameDescription)
					{
						new_frame_ex = new PhotoAddendaFrameEx(m_AppraiseItManager);

						try
						{
							new_frame_ex.FrameID = o_frame.FrameID;
							new_frame_ex.FrameDescription = o_frame.FrameDescription;
							new_frame_ex.OnPhotographDescriptionAdded += new PhotoAddendaFrameEx.CustomPhotographDescriptionChangedEventHandler(OnPhotographDescriptionAdded);

							// Two-cell frames map cell 0 to Line1 and cell 1 to Line2, while a
							// single cell maps to Line2. UpdateChangesToAddendum writes back with
							// the same mapping, so both places must change together.
							if (o_frame.Cells.Count > 1)
							{
								new_frame_ex.Line1 = o_frame.Cells[0].Text;
								new_frame_ex.Line2 = o_frame.Cells[1].Text;
							}
							else
								new_frame_ex.Line2 = o_frame.Cells[0].Text;

							// Load the available photograph description list.
							new_frame_ex.LoadPhotoDescriptionList(m_AppraiseItManager.PhotographDescriptions);

							// An image is shown only if its file still exists; a stale path leaves
							// the frame without an image.
							if (o_frame.CurrentFrameImagePath != null && File.Exists(o_frame.CurrentFrameImagePath))
								new_frame_ex.ImageLocation = o_frame.CurrentFrameImagePath;

							// Handlers are attached after the initial values are set, so change
							// events raised by those setters never reach this panel.
							new_frame_ex.OnPhotoAddendaFrameChanged += new PhotoAddendaFrameEx.PhotoAddendaFrameChangedEventHandler(OnPhotoAddendaFrameChanged);
							new_frame_ex.OnCustomClick += new EventHandler(frame_OnCustomClick);

							flowLayoutPanelPhotoFrames.Controls.Add(new_frame_ex);
						}
						catch (Exception)
						{
							// The control has not been added to the panel yet, so nothing else
							// would dispose it before the exception propagates.
							new_frame_ex.Dispose();
							throw;
						}
					}
					else
					{
						new_frame = new PhotoAddendaFrame(m_AppraiseItManager);

						try
						{
							new_frame.FrameID = o_frame.FrameID;
							new_frame.FrameDescription = o_frame.FrameDescription;
							new_frame.Line1 = o_frame.Cells[0].Text;

							// This frame type only checks that the path is non-empty, not that the
							// file exists.
							if (o_frame.CurrentFrameImagePath != null && o_frame.CurrentFrameImagePath.Length > 0)
								new_frame.ImageLocation = o_frame.CurrentFrameImagePath;


							if (o_frame.Cells.Count > 1)
								new_frame.Line2 = o_frame.Cells[1].Text;

							new_frame.OnPhotoAddendaFrameChanged += new PhotoAddendaFrame.PhotoAddendaFrameChangedEventHandler(OnPhotoAddendaFrameChanged);
							new_frame.OnCustomClick += new EventHandler(frame_OnCustomClick);

							flowLayoutPanelPhotoFrames.Controls.Add(new_frame);
						}
						catch (Exception)
						{
							new_frame.Dispose();
							throw;
						}
					}
				}

				// Widths are fitted once all frames exist, because ResizeControls only touches
				// controls already in the panel.
				ResizeControls();
			}

			finally
			{
				flowLayoutPanelPhotoFrames.ResumeLayout();

				// Scroll back to the first frame so the rebuilt list starts at the top.
				if (flowLayoutPanelPhotoFrames.Controls.Count > 0)
					flowLayoutPanelPhotoFrames.ScrollControlIntoView(flowLayoutPanelPhotoFrames.Controls[0]);	// Keep this control in view, if possible, so the controls being created don't scroll off screen.
			}
		}



		/// <summary>
		/// When each frame is clicked, transfer focus to the flow panel so the mouse wheel will function.
		/// </summary>
		private void frame_OnCustomClick(object sender, EventArgs e)
		{
			try
			{
				flowLayoutPanelPhotoFrames.Focus();
			}
			catch (Exception ex)
			{
				ErrorHandlers.HandleException(this, ex);
			}
		}



		/// <summary>
		/// When a new photograph description has been added, make sure all the various frames get updated with the new photograph description.
		/// </summary>
		/// <param name="sender"></param>
		private void OnPhotographDescriptionAdded(object sender)
		{
			try
			{
				// Iterate over each frame in the flowpanel, all of type PhotoAddendaFrameEx.
				foreach (PhotoAddendaFrameEx o_Frame in flowLayoutPanelPhotoFrames.Controls)
				{
					// Update the photo description list in the combobox.
					o_Frame.LoadPhotoDescriptionList(m_AppraiseItManager.PhotographDescriptions);
				}
			}
			catch (Exception ex)
			{
				ErrorHandlers.HandleException(this, ex);
			}
		}


		/// <summary>
		/// Call this method to transfer changes from the frames into the appraise-it manager's cache of appraisal photo addenda.
		/// </summary>
		private void UpdateChangesToAddendum()
		{
			// Grab the appropriate photo addendum.
			CAppraisalPhotoAddendum o_Addendum = null;
			for (int i = 0; i < m_AppraiseItManager.AvailablePhotographAddenda.Count; ++i)
			{
				o_Addendum = m_AppraiseItManager.AvailablePhotographAddenda[i];
				if (o_Addendum.Title == cbPhotoAddendaTitle.Items[cbPhotoAddendaTitle.SelectedIndex].ToString())
					break;

				o_Addendum = null;
			}


			// Iterate over each frame control on the flow control containing the photo addendum frames.
			if (o_Addendum.AllowFrameDescription)
			{
				// Control i is written back to Frames[i]. This holds only because
				// UpdateAddendumView adds one control per frame, in frame order.
				for (int i = 0; i < flowLayoutPanelPhotoFrames.Controls.Count; ++i)
				{
					PhotoAddendaFrameEx o_AddendumFrame = (PhotoAddendaFrameEx)flowLayoutPanelPhotoFrames.Controls[i];

					o_Addendum.Frames[i].CurrentFrameImagePath = o_AddendumFrame.ImageLocation;

					if (o_Addendum.Frames[i].Cells.Count > 1)
					{
						o_Addendum.Frames[i].Cells[0].Text = o_AddendumFrame.Line1;
						o_Addendum.Frames[i].Cells[1].Text = o_AddendumFrame.Line2;
					}
					else
						o_Addendum.Frames[i].Cells[0].Text = o_AddendumFrame.Line2;

					// The addendum is marked edited even if nothing differs, because any frame
					// change event lands here.
					o_Addendum.HasBeenEdited = true;
				}
			}
			else
			{
				for (int i = 0; i < flowLayoutPanelPhotoFrames.Controls.Count; ++i)
				{
					PhotoAddendaFrame o_AddendumFrame = (PhotoAddendaFrame)flowLayoutPanelPhotoFrames.Controls[i];

					o_Addendum.Frames[i].CurrentFrameImagePath = o_AddendumFrame.ImageLocation;
					o_Addendum.HasBeenEdited = true;
				}
			}
		}



		/// <summary>
		/// When the UI is initially loaded, load the CB control with all available photo addenda types.
		/// </summary>
		private void PhotoAddendaPanel_Load(object sender, EventArgs e)
		{
			try
			{
				foreach (CAppraisalPhotoAddendum o_Addendum in m_AppraiseItManager.AvailablePhotographAddenda)
				{
					// Only addenda that are in the report are offered for selection.
					if (o_Addendum.IsInReport)
						cbPhotoAddendaTitle.Items.Add(o_Addendum.Title);
				}


				// Setting SelectedIndex raises SelectedIndexChanged, which builds the first view;
				// an empty list leaves the panel blank.
				if (cbPhotoAddendaTitle.Items.Count > 0)
					cbPhotoAddendaTitle.SelectedIndex = 0;
			}
			catch (Exception ex)
			{
				ErrorHandlers.HandleException(this, ex);
			}
		}



		/// <summary>
		/// Handle the selection of an addendum type by making sure its contents are being displayed.
		/// </summary>
		private void cbPhotoAddendaTitle_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				UpdateAddendumView();
			}
			catch (Exception ex)
			{
				ErrorHandlers.HandleException(this, ex);
			}
		}



		// =====================
		// Event Handlers
		// =====================

		private void OnPhotoAddendaFrameChanged(object sender, PhotoFrameEventArgs args)
		{
			try
			{
				// A change to the currently-selected photo frame has been made.  Perform any updates to the in-memory
				// representation of the currently-selected photo addendum.
				UpdateChangesToAddendum();
			}
			catch (Exception ex)
			{
				ErrorHandlers.HandleException(this, ex);
			}
		}



		private void btnTransferToAppraisal_Click(object sender, EventArgs e)
		{
			try
			{
				bool b_AutomaticallyOptimizeImages = Settings.Default.AutomaticallyOptimizeImages;
				frmMain o_Main = (frmMain)this.ParentForm;
				o_Main.StatusText = "Transferring data to appraisal.  Please wait.";

				try
				{
					// The nested finally blocks re-enable input and then reset the status text,
					// even when the transfer throws.
					o_Main.InputEnabled = false;

					try
					{
						m_AppraiseItManager.TransferToAppraisal(m_Toolkit, b_AutomaticallyOptimizeImages);	// Transfer any changes made back to the appraisal file.
						// This is set only after the transfer returns without an exception.
						Settings.Default.HasSavedChanges = true;											// Update the internal flag so we don't prompt the user unnecessarily to save the data on an Add-In quit.
					}
					finally
					{
						o_Main.InputEnabled = true;
					}
				}
				finally
				{
					o_Main.StatusText = "Ready.";
				}
			}
			catch (Exception ex)
			{
				// The control may have been disposed while the transfer ran; in that case the
				// error is not reported against it.
				if (!IsDisposed && !Disposing)
					ErrorHandlers.HandleException(this, ex);
			}
		}



		private void btnRefresh_Click(object sender, EventArgs e)
		{
			try
			{
				// Nothing is refreshed unless the user answers Yes.
				if (MessageBox.Show(Resources.ErrMsg_RefreshFromAppraisal, Application.ProductName, MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					frmMain o_Main = (frmMain)this.ParentForm;
					o_Main.StatusText = "Refreshing data from appraisal.  Please wait.";

					try
					{
						o_Main.InputEnabled = false;

						try
						{
							m_AppraiseItManager.UpdateReportData(m_Toolkit);			// Refresh the photo addendum information.
							// The frames are rebuilt from the refreshed data, discarding the
							// current frame controls.
							UpdateAddendumView();										// Make sure the view is updated.
						}
						finally
						{
							o_Main.InputEnabled = true;
						}
					}
					finally
					{
						o_Main.StatusText = "Ready.";
					}
				}
			}
			catch (Exception ex)
			{
				if (!IsDisposed && !Disposing)
					ErrorHandlers.HandleException(this, ex);
			}
		}



		private void flowLayoutPanelPhotoFrames_Click(object sender, EventArgs e)
		{
			try
			{
				// Transfer focus to the flow panel so the mose scroll wheel will work.
				flowLayoutPanelPhotoFrames.Focus();
			}
			catch (Exception ex)
			{
				ErrorHandlers.HandleException(this, ex);
			}
		}

		private void flowLayoutPanelPhotoFrames_ClientSizeChanged(object sender, EventArgs e)
		{
			try
			{
				ResizeControls();
			}
			catch (Exception ex)
			{
				ErrorHandlers.HandleException(this, ex);
			}
		}

		/// <summary>
		/// Make sure each control expands to fill the available space of the flow panel.
		/// </summary>
		private void ResizeControls()
		{
			int clientWidth = flowLayoutPanelPhotoFrames.ClientSize.Width;

			// Account for margin settings on the controls and not allow them to go beyond the available client area.
			foreach (Control ctl in flowLayoutPanelPhotoFrames.Controls)
			{
				// Each control fills the client width minus its own horizontal margins. For
				// example, a width of 315 with margins of 3 and 3 gives 309, so no horizontal
				// scrolling is needed.
				ctl.Width = clientWidth - ctl.Margin.Left - ctl.Margin.Right;
			}
		}

	}
}

/*
 * Shows the image files of a folder, or of a supplied path list, as one page of thumbnail controls
 * at a time inside a flow panel. LoadDirectory and LoadFileList fill m_ListImageFiles, set up the
 * page turner and call ExecuteImageLoading. ExecuteImageLoading clears the panel and creates a
 * thumbnail for each path on the current page, and page changes rerun that loading. Thumbnail
 * events drive selection according to Multiselect, DeleteSelectedThumbnails hides the controls of
 * deleted files, and drops of photo addenda frames copy the image into the loaded folder. The main
 * form passed to the constructor receives the status text and cursor changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Branevik.PhotoManager.Classes.Utilities;
using Branevik.PhotoManager.Classes;
using Branevik.PhotoManager.Forms;

namespace Branevik.PhotoManager.Controls
{
    public class WindowsThumbnailPanel : UserControl
    {
        //Events
        public delegate void PanelLoadingCompleteEventHandler(object sender, bool value);
        /// <summary>
        /// Carries a completion flag; the panel subscribes to it itself in the constructor, and
        /// that handler copies the flag into IsWorkComplete.
        /// </summary>
        public event PanelLoadingCompleteEventHandler OnPanelLoadingComplete;
        /// <summary>
        /// Chooses how WindowsThumbnail_OnThumbnailActivated treats an activation. Range also
        /// selects the thumbnails between the previous and the activated position, Selection adds
        /// the activated one to the current selection, and None deselects all others first.
        /// </summary>
        public enum MultiSelectType
        {
            Range = 0,
            Selection = 1,
            None = 2
        }

        /// <summary>
        /// Used only by AddControlToFlowLayoutPanel for description lookups. It is null until
        /// InitializeAppraiseItManager is called, so that call must come before LoadFileList.
        /// </summary>
        private AppraiseItManager m_AppraiseItManager = null;

        //Private Members
        private frmMain m_mainForm;

        //Public Members
        public bool ErrorMessageVisible { get; set; }
        /// <summary>
        /// Text drawn centered over the flow panel by flowLayoutPanelMain_Paint while
        /// ErrorMessageVisible is true.
        /// </summary>
        public string ErrorMessage { get; set; }
        public MultiSelectType Multiselect { get; set; }

        #region Private Members
        /// <summary>
        /// Folder given to the last LoadDirectory call. LoadFileList leaves it unchanged, and
        /// flowLayoutPanelMain_DragDrop copies dropped images into it.
        /// </summary>
        private string m_FolderPath;
        /// <summary>
        /// Every path of the current source in display order, across all pages; ExecuteImageLoading
        /// reads one page-sized slice of it.
        /// </summary>
        private List<string> m_ListImageFiles = new List<string>();
        /// <summary>
        /// Index into flowLayoutPanelMain.Controls of the thumbnail activated last, which is the
        /// anchor for Range selection. It counts positions on the page shown, not positions in
        /// m_ListImageFiles.
        /// </summary>
        private int m_nLastSelectedThumbnailPosition = 0;
        #endregion

        #region Designer Members
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelMain;
        private WindowsThumbnailPanelPageTurner windowsThumbnailPanelPageTurner1;
        #endregion
        
        //Public Members
        #region Public Properties
        public int FilesCount
        {
            // Counts all files of the source, not only those on the current page.
            get { return m_ListImageFiles.Count; }
        }
        
        /// <summary>
        /// Set to false whenever a load starts; only the OnPanelLoadingComplete handler sets it
        /// from its argument.
        /// </summary>
        public bool IsWorkComplete { get; set; }
        #endregion

        #region C'Tor
        /// <summary>
        /// mainForm must not be null, since the load and page-change methods write its StatusText
        /// and Cursor.
        /// </summary>
        public WindowsThumbnailPanel(frmMain mainForm)
        {
            InitializeComponent();
            m_mainForm = mainForm;
            this.ErrorMessageVisible = false;
            this.AllowDrop = true;

            this.OnPanelLoadingComplete += new PanelLoadingCompleteEventHandler(WindowsThumbnailPanel_OnPanelLoadingComplete);
        }
        #endregion

        /// <summary>
        /// Call this method to initialize our objects.  This is not 
        /// done in the constructor because it is technically part of
        /// the constructor hierarchy which occurs within the parent
        /// constructor, thus this is not instantiated in time to be used 
        /// within the parent's constructor.
        /// </summary>
        /// <param name="manager"></param>
        public void InitializeAppraiseItManager(AppraiseItManager manager)
        {
            m_AppraiseItManager = manager;
        }

        /// <summary>
        /// Disposes the thumbnails through ClearFlowLayoutPanel while the flow panel still exists,
        /// then the designer components, and only when called with disposing set.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (flowLayoutPanelMain != null)
                {
                    ClearFlowLayoutPanel();
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// The page turner starts hidden with zero pages; LoadDirectory and LoadFileList show it
        /// only when the files exceed one page.
        /// </summary>
        private void InitializeComponent()
        {
            this.flowLayoutPanelMain = new System.Windows.Forms.FlowLayoutPanel();
            this.windowsThumbnailPanelPageTurner1 = new WindowsThumbnailPanelPageTurner();
            this.SuspendLayout();
            // 
            // flowLayoutPanelMain
            // 
            this.flowLayoutPanelMain.AllowDrop = true;
            this.flowLayoutPanelMain.AutoScroll = true;
            this.flowLayoutPanelMain.BackColor = System.Drawing.SystemColors.Window;
            this.flowLayoutPanelMain.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.flowLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanelMain.Name = "flowLayoutPanelMain";
            this.flowLayoutPanelMain.Padding = new System.Windows.Forms.Padding(3);
            this.flowLayoutPanelMain.Size = new System.Drawing.Size(454, 334);
            this.flowLayoutPanelMain.TabIndex = 0;
            this.flowLayoutPanelMain.Click += new System.EventHandler(this.flowLayoutPanelMain_Click);
            this.flowLayoutPanelMain.DragDrop += new System.Windows.Forms.DragEventHandler(this.flowLayoutPanelMain_DragDrop);
            this.flowLayoutPanelMain.DragEnter += new System.Windows.Forms.DragEventHandler(this.flowLayoutPanelMain_DragEnter);
            this.flowLayoutPanelMain.Paint += new System.Windows.Forms.PaintEventHandler(this.flowLayoutPanelMain_Paint);
            // 
            // windowsThumbnailPanelPageTurner1
            // 
            this.windowsThumbnailPanelPageTurner1.CurrentPage = 1;
            this.windowsThumbnailPanelPageTurner1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.windowsThumbnailPanelPageTurner1.Location = new System.Drawing.Point(0, 334);
            this.windowsThumbnailPanelPageTurner1.Name = "windowsThumbnailPanelPageTurner1";
            this.windowsThumbnailPanelPageTurner1.NextPageButtonEnabled = true;
            this.windowsThumbnailPanelPageTurner1.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.windowsThumbnailPanelPageTurner1.PreviousPageButtonEnabled = true;
            this.windowsThumbnailPanelPageTurner1.Size = new System.Drawing.Size(454, 35);
            this.windowsThumbnailPanelPageTurner1.TabIndex = 1;
            this.windowsThumbnailPanelPageTurner1.TotalPages = 0;
            this.windowsThumbnailPanelPageTurner1.Visible = false;
            this.windowsThumbnailPanelPageTurner1.OnPageChange += new WindowsThumbnailPanelPageTurner.PageChangeEventHandler(this.windowsThumbnailPanelPageTurner1_OnPageChange);
            // 
            // WindowsThumbnailPanel
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.flowLayoutPanelMain);
            this.Controls.Add(this.windowsThumbnailPanelPageTurner1);
            this.Name = "WindowsThumbnailPanel";
            this.Size = new System.Drawing.Size(454, 369);
            this.ResumeLayout(false);
        }
        #endregion

        #region Events
        /// <summary>
        /// Resizes only the thumbnails on the current page. Thumbnails created later by
        /// AddControlToFlowLayoutPanel take Settings.ThumbnailSize instead, so the new size is lost
        /// on the next page load unless it is stored there too.
        /// </summary>
        public void ChangeThumbnailSize(Size szValue)
        {
            // Layout is suspended so the flow panel rearranges once after all sizes change rather
            // than after each one.
            flowLayoutPanelMain.SuspendLayout();
            for (int i = 0; i < flowLayoutPanelMain.Controls.Count; i++)
            {
                WindowsThumbnail thumbnail = (WindowsThumbnail) flowLayoutPanelMain.Controls[i];
                thumbnail.Size = szValue;
            }

            flowLayoutPanelMain.ResumeLayout();
        }

        /// <summary>
        /// Loads from a folder without description lookup. The outer finally restores the status
        /// text and the inner one restores the cursor, each only if this control is still alive and
        /// on a form, so an exception still reaches the caller after cleanup.
        /// </summary>
        public void LoadDirectory(string folderPath)
        {
            m_mainForm.StatusText = "Loading images.  Please wait.";
            try
            {
                IsWorkComplete = false;
                m_mainForm.Cursor = Cursors.AppStarting;
                try
                {
                    m_FolderPath = folderPath;
                    // Takes only files matching the image filter resource, sorted by the SortBy
                    // settings; GetFileSortOption maps the stored text to the sort kind.
                    m_ListImageFiles = IOUtility.GetFiles(folderPath,
                                                          Properties.Resources.Filter_ImageFileType,
                                                          GetFileSortOption(Properties.Settings.Default.SortBy_Option),
                                                          Properties.Settings.Default.SortBy_Ascending);
                    // An empty folder still goes on to the paging and loading steps below, which
                    // clear the panel and add nothing, leaving the message to the Paint handler.
                    if (m_ListImageFiles.Count < 1)
                    {
                        this.ErrorMessageVisible = true;
                        this.ErrorMessage = Properties.Resources.ErrMsg_NoFilesFound;
                    } else
                    {
                        this.ErrorMessageVisible = false;
                    }

                    //Check thumbnail view settings to see if we should enable multiple pages...
                    if (m_ListImageFiles.Count > Properties.Settings.Default.ThumbnailViewMaxCount)
                    {
                        // Rounds up so a partial last page counts, e.g. 25 files at 10 per page
                        // gives ceil(2.5) = 3 pages.
                        windowsThumbnailPanelPageTurner1.TotalPages =
                                        (int)
                                        Math.Ceiling(m_ListImageFiles.Count/
                                                     (double) Properties.Settings.Default.ThumbnailViewMaxCount);
                        // CurrentPage is set before ExecuteImageLoading because that method
                        // derives the first index from it; a page left over from the previous
                        // folder would otherwise skip files.
                        windowsThumbnailPanelPageTurner1.CurrentPage = 1;
                        windowsThumbnailPanelPageTurner1.Visible = true;
                    } else
                    {
                        // With one page or fewer, the turner is hidden and its TotalPages keeps
                        // whatever value it had.
                        windowsThumbnailPanelPageTurner1.CurrentPage = 1;
                        windowsThumbnailPanelPageTurner1.Visible = false;
                    }

                    ExecuteImageLoading(false);
                }
                finally
                {
                    if (!this.Disposing && !this.IsDisposed && this.ParentForm != null)
                    {
                        m_mainForm.Cursor = Cursors.Default;
                    }
                }
            }
            finally
            {
                if (!this.Disposing && !this.IsDisposed && this.ParentForm != null)
                {
                    m_mainForm.StatusText = "Ready.";
                }
            }
        }

        /// <summary>
        /// Call this to display a multi-file thumbnail view using an already retrieved
        /// file list.  This is good for things like seeing which images are linked 
        /// within an Appraise-It image file.
        /// </summary>
        /// <param name="files">List of image file paths</param>
        public void LoadFileList(List<string> files)
        {
            // Unlike LoadDirectory, this sets the cursor on the direct parent, so Parent must not
            // be null when it is called, and the thumbnails get their text from
            // m_AppraiseItManager.
            IsWorkComplete = false;
            this.Parent.Cursor = Cursors.WaitCursor;

            try
            {
                // The caller's list is kept by reference, so later changes to it by the caller
                // show up in paging and FilesCount.
                m_ListImageFiles = files;
                // A new list starts at its first page, whatever page was shown before.
                windowsThumbnailPanelPageTurner1.CurrentPage = 1;
                // Loading runs before the empty check, so an empty list still clears the previous
                // thumbnails from the panel.
                ExecuteImageLoading(true);

                if (!this.IsDisposed && !this.Disposing && this.ParentForm != null)
                {
                    // The early return restores the cursor itself; the finally block then sets it
                    // to Default a second time.
                    if (m_ListImageFiles == null || m_ListImageFiles.Count == 0)
                    {
                        this.ErrorMessageVisible = true;
                        this.ErrorMessage = Properties.Resources.ErrMsg_NoFilesFound;

                        this.Parent.Cursor = Cursors.Default;
                        return;
                    }

                    this.ErrorMessageVisible = false;

                    //Reset a few things
                    if (m_ListImageFiles.Count > Properties.Settings.Default.ThumbnailViewMaxCount)
                    {
                        // Same rounding as in LoadDirectory, e.g. 21 files at 10 per page gives 3
                        // pages; the page turner is set after loading the first page here.
                        windowsThumbnailPanelPageTurner1.TotalPages =
                                        (int)
                                        Math.Ceiling(m_ListImageFiles.Count/
                                                     (double) Properties.Settings.Default.ThumbnailViewMaxCount);
                        windowsThumbnailPanelPageTurner1.CurrentPage = 1;
                        windowsThumbnailPanelPageTurner1.Visible = true;
                    }
                    else
                    {
                        // CurrentPage was already reset before loading.
                        windowsThumbnailPanelPageTurner1.Visible = false;
                    }
                }
            }
            finally
            {
                if (!this.IsDisposed && !this.Disposing && this.ParentForm != null)
                {
                    this.Parent.Cursor = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// Selects every control in the panel, including thumbnails hidden by an earlier delete,
        /// since those stay in the collection.
        /// </summary>
        public void SelectAllThumbnails()
        {
            flowLayoutPanelMain.SuspendLayout();
            for (int i = 0; i < flowLayoutPanelMain.Controls.Count; i++)
            {
                WindowsThumbnail thumbnail = (WindowsThumbnail) flowLayoutPanelMain.Controls[i];
                thumbnail.SelectThumbnail();
            }
            flowLayoutPanelMain.ResumeLayout();
        }

        /// <summary>
        /// Gathers the selected, visible thumbnails of the current page, asks for confirmation,
        /// deletes the files through IOUtility and then hides their controls.
        /// </summary>
        public void DeleteSelectedThumbnails()
        {
            List<string> listSelectedImages = new List<string>();

            bool bDeleteAnyFiles = false;
            flowLayoutPanelMain.SuspendLayout();
            for (int i = 0; i < flowLayoutPanelMain.Controls.Count; i++)
            {
                WindowsThumbnail thumbnail = (WindowsThumbnail) flowLayoutPanelMain.Controls[i];
                // Visible excludes thumbnails hidden by an earlier delete. Those stay in the
                // collection and can still be selected, so this check keeps their files out of a
                // second DeleteFiles call.
                if (thumbnail.IsThumbnailSelected && thumbnail.Visible)
                {
                    listSelectedImages.Add(thumbnail.ImageLocation);
                }
            }
            flowLayoutPanelMain.ResumeLayout();

            if (listSelectedImages.Count < 1)
            {
                return;
            }

            // One file gets its own dialog built from that path, which must return Yes; several
            // files get a message box that states the count.
            if (listSelectedImages.Count == 1)
            {
                //Single File Delete Request
                using (frmDeleteFileDialog dlgFileDelete = new frmDeleteFileDialog(listSelectedImages[0]))
                {
                    if (dlgFileDelete.ShowDialog() == DialogResult.Yes)
                    {
                        bDeleteAnyFiles = true;
                        IOUtility.DeleteFiles(listSelectedImages[0]);
                    }
                }
            }
            else
            {
                //Multiple File Delete Request
                string strConfirmTitle = "Delete Multiple Items";
                string strConfirmMsg = string.Format("Are you sure you want to move these {0} items to the Recycle Bin?",
                                                     listSelectedImages.Count);
                if (MessageBox.Show(this, strConfirmMsg, strConfirmTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    bDeleteAnyFiles = true;
                    IOUtility.DeleteFiles(listSelectedImages);
                }
                else
                {
                    bDeleteAnyFiles = false;
                }
            }

            //Remove Deleted Files' Controls from Thumbnail View
            if (bDeleteAnyFiles)
            {
                // Only the controls are hidden. m_ListImageFiles keeps the deleted paths, so
                // FilesCount and the page count stay the same, and a reload builds thumbnails from
                // that same list.
                flowLayoutPanelMain.SuspendLayout();
                for (int i = 0; i < flowLayoutPanelMain.Controls.Count; i++)
                {
                    WindowsThumbnail thumbnail = (WindowsThumbnail) flowLayoutPanelMain.Controls[i];

                    //Hide instead of delete so user can still hit 'undelete' button to retrieve file
                    if (listSelectedImages.Contains(thumbnail.ImageLocation))
                        thumbnail.Hide();
                }
                flowLayoutPanelMain.ResumeLayout();
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Call this method to execute the loading of image paths into 
        /// thumbnails.
        /// </summary>
        private void ExecuteImageLoading(bool bLookupImageDescription)
        {
            //Clear the thumbnailPanel's controls and
            //load the first # of controls...
            ClearFlowLayoutPanel();
            // Page size comes from ThumbnailViewMaxCount; at zero the loop adds nothing.
            int thumbnailsToLoad = Properties.Settings.Default.ThumbnailViewMaxCount;

            // First list index of the current page, e.g. 10 per page on page 3 gives 10 * (3 - 1)
            // = 20, so indexes 20 to 29 are loaded.
            int startThumbnailIndex = (thumbnailsToLoad*(windowsThumbnailPanelPageTurner1.CurrentPage - 1));

            flowLayoutPanelMain.SuspendLayout();

            try
            {
                for (int i = 0; i < thumbnailsToLoad; i++)
                {
                    // Stops early on a partial last page, e.g. with 25 files page 3 loads only
                    // indexes 20 to 24.
                    if (i + startThumbnailIndex >= m_ListImageFiles.Count)
                    {
                        break;
                    }
                    string file = m_ListImageFiles[i + startThumbnailIndex];
                    AddControlToFlowLayoutPanel(file, bLookupImageDescription);
                }
            }
            finally
            {
                flowLayoutPanelMain.ResumeLayout();
                // PerformLayout after ResumeLayout forces the flow panel to position the new
                // thumbnails at once.
                flowLayoutPanelMain.PerformLayout();
            }
        }

        /// <summary>
        /// Instantiates a new WindowsThumbnail object and begins
        /// the async loading of an image to that loading object.
        /// </summary>
        /// <param name="filePath">Path to image</param>
        /// <param name="bLookupImageDescription">
        /// If true, attempts to retrieve the image description for this image
        /// from an Appraise-It source file (if one exists)</param>
        private void AddControlToFlowLayoutPanel(string filePath, bool bLookupImageDescription)
        {
            // The thumbnail is created before the try so the catch can dispose it. Disposing a
            // child also removes it from the flow panel it was just added to, and the exception is
            // then rethrown to the loader.
            WindowsThumbnail thumbnail = new WindowsThumbnail();
            try
            {
                thumbnail.TabStop = false;
                thumbnail.Size = Properties.Settings.Default.ThumbnailSize;
                // These handlers route activations and clicks on the thumbnail back into this
                // panel for selection and focus.
                thumbnail.OnThumbnailActivated += WindowsThumbnail_OnThumbnailActivated;
                thumbnail.OnCustomClick += thumbnail_OnCustomClick;
                flowLayoutPanelMain.Controls.Add(thumbnail);
                thumbnail.SetImage(filePath);
                if (bLookupImageDescription)
                {
                    //We are using an Appraise-It source file as our source for images
                    //so we can look up the 'image description' here...
                    string fileName = System.IO.Path.GetFileNameWithoutExtension(filePath);
                    thumbnail.Text = m_AppraiseItManager.GetPhotographFrameDescription(fileName);
                }
            }
            catch (Exception)
            {
                thumbnail.Dispose();
                throw;
            }
        }

        /// <summary>
        /// Call this method to properly 'dispose' of all
        /// controls within the flowLayoutPanel BEFORE clearing
        /// this flowLayoutPanel.
        /// </summary>
        private void ClearFlowLayoutPanel()
        {
            flowLayoutPanelMain.SuspendLayout();
            try
            {
                // Each child is disposed before Clear, because Clear only detaches controls and
                // would leave their handles and images alive. Disposing a child removes it from
                // the collection, so the loop runs from the end.
                for (int i = flowLayoutPanelMain.Controls.Count - 1; i >= 0; i--)
                {
                    flowLayoutPanelMain.Controls[i].Dispose();
                }
                flowLayoutPanelMain.Controls.Clear();
            }
            finally
            {
                flowLayoutPanelMain.ResumeLayout();
            }
        }

        /// <summary>
        /// Convert text value to appropriate FileSortOption for
        /// the sort method being employed...
        /// </summary>
        /// <param name="sortOption"></param>
        /// <returns></returns>
        private IOUtility.FileSortOption GetFileSortOption(string sortOption)
        {
            // Matches the stored setting text exactly. Any other value, including null, falls back
            // to sorting by name.
            switch (sortOption)
            {
                case "Date Created":
                    return IOUtility.FileSortOption.DateCreated;
                case "Date Modified":
                    return IOUtility.FileSortOption.DateModified;
                case "Size":
                    return IOUtility.FileSortOption.Size;
                default:
                    return IOUtility.FileSortOption.Name;
            }
        }

        /// <summary>
        /// Return the index of the indicated thumbnail if it's 
        /// found within this thumbnail panel.  If the thumbnail is not found,
        /// it simply returns zero.
        /// </summary>
        /// <param name="thumbnail"></param>
        /// <returns></returns>
        private int GetThumbnailLocation(WindowsThumbnail thumbnail)
        {
            // Matching is by ImageLocation, so when two controls share a path the first one's
            // index is returned.
            int iReturn = 0;
            for (int i = 0; i < flowLayoutPanelMain.Controls.Count; i++)
            {
                WindowsThumbnail cell = flowLayoutPanelMain.Controls[i] as WindowsThumbnail;
                if (cell.ImageLocation == thumbnail.ImageLocation)
                {
                    iReturn = i;
                    break;
                }
            }
            return iReturn;
        }

        /// <summary>
        /// sets thumbnail control selection state to false forall thumbnails in thumbnail panel...
        /// </summary>
        private void DeselectAllThumbnails()
        {
            // Called before a single-select activation so that only the activated thumbnail ends
            // up selected.
            flowLayoutPanelMain.SuspendLayout();
            for (int i = 0; i < flowLayoutPanelMain.Controls.Count; i++)
            {
                WindowsThumbnail thumbnail = (WindowsThumbnail) flowLayoutPanelMain.Controls[i];
                thumbnail.DeselectThumbnail();
            }
            flowLayoutPanelMain.ResumeLayout();
        }
        #endregion

        #region Events
        private void flowLayoutPanelMain_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                if (this.ErrorMessageVisible)
                {
                    // The font is created on each paint and disposed by the using block.
                    using (Font font = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Bold))
                    {
                        Graphics g = e.Graphics;
                        Size size = flowLayoutPanelMain.Size;
                        SizeF lblSize = g.MeasureString(this.ErrorMessage, font);
                        // Centers the text, e.g. a panel 454 pixels wide and a text 200 pixels
                        // wide give x = (454 - 200) / 2 = 127.
                        float x = (size.Width - lblSize.Width)/2;
                        float y = (size.Height - lblSize.Height)/2;
                        PointF p = new PointF(x, y);
                        g.DrawString(this.ErrorMessage, font, Brushes.Black, p);
                    }
                }
            }
            catch (Exception ex)
            {
                // Paint errors go to the shared handler instead of escaping the paint event.
                ErrorHandlers.HandleException(this, ex);
            }
        }

        private void WindowsThumbnailPanel_OnPanelLoadingComplete(object sender, bool value)
        {
            try
            {
                this.IsWorkComplete = value;
            }
            catch (Exception ex)
            {
                ErrorHandlers.HandleException(this, ex);
            }
        }

        /// <summary>
        /// Reloads the page the turner now shows, reading it from CurrentPage through
        /// ExecuteImageLoading rather than from pageNumber. The thumbnails are built without
        /// description lookup. Cursor and status are restored without the disposal checks that
        /// LoadDirectory uses.
        /// </summary>
        private void windowsThumbnailPanelPageTurner1_OnPageChange(object sender, int pageNumber)
        {
            try
            {
                m_mainForm.StatusText = "Loading images.  Please wait.";
                try
                {
                    IsWorkComplete = false;
                    m_mainForm.Cursor = Cursors.AppStarting;
                    try
                    {
                        ExecuteImageLoading(false);                        
                    }
                    finally
                    {
                        m_mainForm.Cursor = Cursors.Default;
                    }
                }
                finally
                {
                    m_mainForm.StatusText = "Ready.";
                }
            }
            catch (Exception ex)
            {
                ErrorHandlers.HandleException(this, ex);
            }
        }

        /// <summary>
        /// Runs when a thumbnail is activated. In every mode the activated thumbnail ends up
        /// selected and becomes the new Range anchor.
        /// </summary>
        private void WindowsThumbnail_OnThumbnailActivated(object sender, bool e)
        {
            try
            {
                WindowsThumbnail thumbnail = (WindowsThumbnail)sender;
                if (this.Multiselect == MultiSelectType.None)
                {
                    DeselectAllThumbnails();
                }
                else if (this.Multiselect == MultiSelectType.Range)
                {
                    int i = GetThumbnailLocation(thumbnail);
                    // j is the lower of the two positions and iLoop is their distance. For
                    // example, anchor 2 and activation 5 select controls 2, 3 and 4 here and 5
                    // below; anchor 4 and activation 1 select 1, 2 and 3, and the anchor itself is
                    // left as it was.
                    int j = i < m_nLastSelectedThumbnailPosition ? i : m_nLastSelectedThumbnailPosition;

                    int iLoop = Math.Abs(i - m_nLastSelectedThumbnailPosition);
                    for (int k = 0; k < iLoop; k++)
                    {
                        WindowsThumbnail thumb =
                            (WindowsThumbnail)flowLayoutPanelMain.Controls[k + j];
                        thumb.SelectThumbnail();
                    }
                }
                // Becomes the anchor for the next Range activation; a thumbnail that is not found
                // gives 0, the first position.
                m_nLastSelectedThumbnailPosition = GetThumbnailLocation(thumbnail);

                thumbnail.SelectThumbnail();
            }
            catch (Exception ex)
            {
                ErrorHandlers.HandleException(this, ex);
            }
        }

        /// <summary>
        /// Accepts a dragged photo addenda frame and prefers the Ex type when both are present. It
        /// copies the frame's image into the loaded folder under the same file name.
        /// </summary>
        private void flowLayoutPanelMain_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                IPhotoAddendaFrame dItem;
                if (e.Data.GetDataPresent(typeof(PhotoAddendaFrameEx)))
                {
                    dItem = (PhotoAddendaFrameEx)e.Data.GetData(typeof(PhotoAddendaFrameEx));
                }
                else if (e.Data.GetDataPresent(typeof(PhotoAddendaFrame)))
                {
                    dItem = (PhotoAddendaFrame)e.Data.GetData(typeof(PhotoAddendaFrame));
                }
                else
                {
                    dItem = null;
                }

                if (dItem != null)
                {
                    string imagePath = dItem.ImageLocation;
                    string imageFile = Path.GetFileName(imagePath);
                    // m_FolderPath is set only by LoadDirectory, so after a LoadFileList the copy
                    // goes to the last loaded folder. With no folder loaded, Path.Combine throws
                    // and the handler reports the exception.
                    string file = Path.Combine(m_FolderPath, imageFile);

                    // If a file of that name already exists in the folder, nothing is copied or
                    // added, even if its content differs. Otherwise the new thumbnail is appended
                    // to the current page only, not to m_ListImageFiles.
                    if (!File.Exists(file))
                    {
                        //Copy image to current folder...
                        File.Copy(imagePath, file);

                        //Add it to the thumbnail panel...
                        AddControlToFlowLayoutPanel(file, false);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHandlers.HandleException(this, ex);
            }
        }

        private void flowLayoutPanelMain_DragEnter(object sender, DragEventArgs e)
        {
            //Make sure the content is an image...
            try
            {
                IDataObject data = e.Data;
                // Move is offered for WindowsThumbnail data and Copy for either frame type; for
                // anything else Effect is left unchanged. DragDrop acts only on the frame types,
                // so a Move drop of a thumbnail changes nothing.
                if (data.GetDataPresent(typeof(WindowsThumbnail)))
                {
                    e.Effect = DragDropEffects.Move;
                }
                else
                {
                    if (data.GetDataPresent(typeof(PhotoAddendaFrameEx)) ||
                        data.GetDataPresent(typeof(PhotoAddendaFrame)))
                    {
                        e.Effect = DragDropEffects.Copy;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHandlers.HandleException(this, ex);
            }
        }

        private void flowLayoutPanelMain_Click(object sender, EventArgs e)
        {
            try
            {
                // Gives the flow panel focus on clicks on the panel; thumbnail_OnCustomClick does
                // the same for clicks on a thumbnail.
                this.flowLayoutPanelMain.Focus();
            }
            catch (Exception ex)
            {
                ErrorHandlers.HandleException(this, ex);
            }
        }

        private void thumbnail_OnCustomClick(object sender, EventArgs e)
        {
            try
            {
                this.flowLayoutPanelMain.Focus();
            }
            catch (Exception ex)
            {
                ErrorHandlers.HandleException(this, ex);
            }
        }
        #endregion
    }
}

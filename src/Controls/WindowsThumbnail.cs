/*
 * Shows one image file as a thumbnail with a shortened file-name label under it, and reacts to
 * mouse input on itself and on its table panel, image and label children. SetImage records the
 * path and file info and starts an asynchronous thumbnail load. A mouse down toggles selection and
 * raises OnThumbnailActivated. A double click opens the image editor modally and then reloads the
 * thumbnail, and a left-button mouse move starts a drag of the control itself. The background
 * color comes from two flags, selected winning over used, and is recomputed whenever either
 * property is set; a context menu built in code offers delete-to-recycle-bin and file properties.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Branevik.Lib.Gui;
using Branevik.PhotoManager.Classes.Utilities;
using Branevik.PhotoManager.Forms;

namespace Branevik.PhotoManager.Controls
{
    public class WindowsThumbnail : UserControl
    {
        /// <summary>
        /// Set by SetImage; the properties menu item and SetToolTipMetaData read its members, so
        /// SetImage has to run before either is used.
        /// </summary>
        private FileInfo m_FileInfo;
        private ToolTip m_ToolTipMetaData;
        private Size m_ImageOriginalSize;

        /// <summary>
        /// Backing field for IsThumbnailSelected; writes should go through the property so
        /// BackColor stays in step.
        /// </summary>
        private bool m_IsThumbnailSelected;
        /// <summary>
        /// The three colors are chosen between only by GetCurrentBackgroundColor.
        /// </summary>
        private readonly Color _InActiveBackground = SystemColors.Window;
        private readonly Color _ActiveBackground = SystemColors.Highlight;
        private readonly Color _UsedBackground = Color.Silver;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem propertiesToolStripMenuItem;
        private ToolStripMenuItem deleteToolStripMenuItem;
        private TableLayoutPanel tableLayoutPanel;
        private ThumbnailControl thumbnailControl;
        private Label pictureLabel;
        private bool m_HasThumbnailBeenUsed;

        /// <summary>
        /// Raised with this control and the new selection state after a mouse down, and with true
        /// after the editor closes on a double click.
        /// </summary>
        public event WindowsThumbnailBecameActiveEventHandler OnThumbnailActivated;

        /// <summary>
        /// The property setter already updates BackColor; unlike a mouse down, this does not raise
        /// OnThumbnailActivated, so the owner can select without receiving an event back.
        /// </summary>
        public void SelectThumbnail()
        {
            IsThumbnailSelected = true;
            Invalidate();
        }

        public void DeselectThumbnail()
        {
            IsThumbnailSelected = false;
            Invalidate();
        }

        /// <summary>
        /// Releases the children created in InitializeComponent and LoadContextMenuStrip, plus any
        /// tooltip, before the base class disposes the control itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (thumbnailControl != null)
                {
                    thumbnailControl.Dispose();
                }
                if (m_ToolTipMetaData != null)
                {
                    m_ToolTipMetaData.Dispose();
                }
                if (contextMenuStrip1 != null)
                {
                    contextMenuStrip1.Dispose();
                }
                if (propertiesToolStripMenuItem != null)
                {
                    propertiesToolStripMenuItem.Dispose();
                }
                if (deleteToolStripMenuItem != null)
                {
                    deleteToolStripMenuItem.Dispose();
                }
                if (pictureLabel != null)
                {
                    pictureLabel.Dispose();
                }
                if (tableLayoutPanel != null)
                {
                    tableLayoutPanel.Dispose();
                }

            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// InitializeComponent has to run first, because the handler registrations below
        /// dereference the child fields it creates.
        /// </summary>
        public WindowsThumbnail()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            m_IsThumbnailSelected = false;
            AllowDrop = true;

            // Register a delegate method with each control that fires an event on the parent to figure out
            // when the thumbnail has been clicked
            MouseDown += OnMouseDown;
            // Mouse events on a child are not raised on the parent UserControl, so each child gets
            // the same handlers and a press anywhere inside the thumbnail behaves alike.
            tableLayoutPanel.MouseDown += OnMouseDown;
            thumbnailControl.MouseDown += OnMouseDown;
            pictureLabel.MouseDown += OnMouseDown;

            MouseDoubleClick += OnMouseDoubleClick;
            tableLayoutPanel.MouseDoubleClick += OnMouseDoubleClick;
            thumbnailControl.MouseDoubleClick += OnMouseDoubleClick;
            pictureLabel.MouseDoubleClick += OnMouseDoubleClick;

            // This will happen only if the left button is held down
            MouseMove += WindowsThumbnail_MouseMove;
            tableLayoutPanel.MouseMove += WindowsThumbnail_MouseMove;
            thumbnailControl.MouseMove += WindowsThumbnail_MouseMove;
            pictureLabel.MouseMove += WindowsThumbnail_MouseMove;

            DragEnter += WindowsThumbnail_DragEnter;
            tableLayoutPanel.DragEnter += WindowsThumbnail_DragEnter;
            thumbnailControl.DragEnter += WindowsThumbnail_DragEnter;
            pictureLabel.DragEnter += WindowsThumbnail_DragEnter;

            // Whenever the control is resized, we need to resize the 
            // rest of the components on the control accordingly
            SizeChanged += OnSizeChanged;

            // Must come before the ContextMenuStrip assignment, which would otherwise attach a
            // null menu.
            LoadContextMenuStrip();

            this.ContextMenuStrip = contextMenuStrip1;

            // Both flags are false here, so the control starts with the window color.
            BackColor = GetCurrentBackgroundColor();
        }

        private void propertiesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Uses the FileInfo captured by SetImage; any failure, including no image set yet,
                // goes to the shared error handler.
                IOUtility.ShowFileProperties(m_FileInfo.FullName);
            }
            catch (Exception exc)
            {
                ErrorHandlers.HandleException(this, exc);
            }
        }

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Only a Yes answer proceeds; any other result leaves the file and the control
                // untouched.
                using (frmDeleteFileDialog dialog = new frmDeleteFileDialog(ImageLocation))
                {
                    DialogResult result = dialog.ShowDialog();
                    if (result == DialogResult.Yes)
                    {
                        // Hide the windows thumbnail
                        Hide();
                        IOUtility.MoveToRecycleBin(ImageLocation);
                    }
                }

            }
            catch (Exception exc)
            {
                ErrorHandlers.HandleException(this, exc);
            }
        }

        private void OnSizeChanged(object sender, EventArgs e)
        {
            try
            {
                // Children are docked to fill, so layout resizes them; only a repaint is needed
                // here.
                Invalidate();
            }
            catch (Exception exc)
            {
                ErrorHandlers.HandleException(this, exc);
            }
        }

        // Workaround for the fact that you can't register events with co-variable things
        private void control_Click(object sender, EventArgs e)
        {
            try
            {
                // The Click events of this control, the table panel and the label all funnel here
                // (wired in InitializeComponent); the image control's Click is not wired.
                FireOnCustomClick();
            }
            catch (Exception exc)
            {
                ErrorHandlers.HandleException(this, exc);
            }
        }

        /// <summary>
        /// A double click also produces two mouse-down events beforehand, which toggle selection
        /// twice and leave it unchanged, so this handler then reports the thumbnail as active.
        /// </summary>
        private void OnMouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                // Fire the event for mouse double click, bring up the image editor
                using (frmImageEditor editor = new frmImageEditor())
                {
                    editor.FilePath = ImageLocation;
                    // ShowDialog blocks until the editor closes, so the reload below always sees
                    // the file as the editor left it.
                    editor.ShowDialog(this);
                }

                // Reload the thumbnail, the image may have been changed in the editor
                thumbnailControl.ClearThumbnail();
                thumbnailControl.LoadThumbnailAsync(ImageLocation);
                OnThumbnailActivated(this, true);
            }
            catch (Exception exc)
            {
                ErrorHandlers.HandleException(this, exc);
            }
        }

        /// <summary>
        /// Determines whether or not the current thumbnail should be selected.
        /// </summary>
        private void OnMouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // Any mouse button toggles, including the right button used for the context menu;
                // for example a selected thumbnail becomes unselected and the event carries false.
                IsThumbnailSelected = !IsThumbnailSelected;
                // This will tell the panel that contains this thumbnail to update it's toolbar
                // when this window becomes selected.
                OnThumbnailActivated(this, IsThumbnailSelected);
                Invalidate();
            }
            catch (Exception exc)
            {
                ErrorHandlers.HandleException(this, exc);
            }
        }

        private void WindowsThumbnail_MouseMove(object sender, MouseEventArgs e)
        {
            // This drag and drop will allow you to move the thumbnail to
            // another panel
            try
            {
                // DoDragDrop blocks until the drop completes; the control itself is the drag data,
                // so a target can recognize it by type.
                if (e.Button == MouseButtons.Left)
                {
                    DoDragDrop(this, DragDropEffects.Copy | DragDropEffects.Move);   
                }
            }
            catch (Exception exc)
            {
                ErrorHandlers.HandleException(this, exc);
            }
        }

        private void WindowsThumbnail_DragEnter(object sender, DragEventArgs e)
        {
            try
            {
                // Only a dragged WindowsThumbnail is accepted, as a move; for any other data the
                // effect keeps its default of none and the drop is refused.
                if (e.Data.GetDataPresent(typeof(WindowsThumbnail)))
                {
                    e.Effect = DragDropEffects.Move;
                    return;
                }
            }
            catch (Exception exc)
            {
                ErrorHandlers.HandleException(this, exc);
            }
        }

        /// <summary>
        /// With no subscriber the click is silently ignored.
        /// </summary>
        private void FireOnCustomClick()
        {
            // An event was registered for the multi image panel
            if (OnCustomClick != null)
                OnCustomClick(this, EventArgs.Empty);
        }

        /// <summary>
        /// Builds the menu in code with Delete, a separator, then Properties, and connects each
        /// item to its click handler.
        /// </summary>
        private void LoadContextMenuStrip()
        {
            contextMenuStrip1 = new ContextMenuStrip();
            deleteToolStripMenuItem = new ToolStripMenuItem();
            propertiesToolStripMenuItem = new ToolStripMenuItem();

            contextMenuStrip1.Items.AddRange(
            new ToolStripItem[]
            {
                deleteToolStripMenuItem, 
                new ToolStripSeparator(), 
                propertiesToolStripMenuItem
            });

            contextMenuStrip1.Name = "contextMenuStrip1";
            contextMenuStrip1.Size = new Size(153, 76);

            deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            deleteToolStripMenuItem.Size = new Size(152, 22);
            deleteToolStripMenuItem.Text = "Delete";
            deleteToolStripMenuItem.Click += new EventHandler(deleteToolStripMenuItem_Click);

            propertiesToolStripMenuItem.Name = "propertiesToolStripMenuItem";
            propertiesToolStripMenuItem.Size = new Size(152, 22);
            propertiesToolStripMenuItem.Text = "Properties";
            propertiesToolStripMenuItem.Click += new EventHandler(propertiesToolStripMenuItem_Click);
        }

        private void SetToolTipMetaData()
        {
            // The previous tooltip is disposed so that repeated calls do not stack tooltips on the
            // same controls.
            if (m_ToolTipMetaData != null)
            {
                m_ToolTipMetaData.Dispose();
            }
            m_ToolTipMetaData = new ToolTip();

            // Placeholder 4 (the date) comes first and 0 is the line break, giving for example
            // three lines: the modified date, "Dimensions: 800x600" and "Size: 1.5 MB".
            string strAdvancedText =
                String.Format("Date Modified: {4}{0}Dimensions: {1}x{2}{0}Size: {3}",
                                    Environment.NewLine,
                                    m_ImageOriginalSize.Width,
                                    m_ImageOriginalSize.Height,
                                    GetFileSize(m_FileInfo.Length),
                                    m_FileInfo.LastWriteTime.ToShortDateString());

            // The same text is set on every child so hovering anywhere over the thumbnail shows
            // it.
            m_ToolTipMetaData.SetToolTip(this, strAdvancedText);
            m_ToolTipMetaData.SetToolTip(thumbnailControl, strAdvancedText);
            m_ToolTipMetaData.SetToolTip(pictureLabel, strAdvancedText);
            m_ToolTipMetaData.SetToolTip(tableLayoutPanel, strAdvancedText);
        }

        /// <summary>
        /// Each threshold is a strict greater-than, so exactly 1024 bytes stays in the bytes branch
        /// while 1536 gives "1.5 KB" and 1048576 gives "1024 KB"; the 0.## format keeps up to two
        /// decimals and drops trailing zeros.
        /// </summary>
        private string GetFileSize(long nBytes)
        {
            float fSize = 0f;
            string strFileSize = string.Empty;
            if (nBytes > 1073741824)
            {
                // Gigabyes
                fSize = nBytes/1073741824f;
                strFileSize = string.Format("{0:0.##} GB", fSize);
            }
            else if (nBytes > 1048576)
            {
                // Megabytes
                fSize = nBytes/1048576f;
                strFileSize = string.Format("{0:0.##} MB", fSize);
            }
            else if (nBytes > 1024)
            {
                // Kilobytes
                fSize = nBytes/1024f;
                strFileSize = string.Format("{0:0.##} KB", fSize);
            }
            else
            {
                // Bytes
                fSize = nBytes;
                strFileSize = string.Format("{0} Byes", fSize);
            }

            return strFileSize;
        }

        /// <summary>
        /// Selection takes precedence over the used flag; a selected, used thumbnail shows the
        /// highlight color.
        /// </summary>
        private Color GetCurrentBackgroundColor()
        {
            if (IsThumbnailSelected)
            {
                return _ActiveBackground;
            }
            else if (HasThumbnailBeenUsed)
            {
                return _UsedBackground;
            }
            else
            {
                return _InActiveBackground;
            }
        }

        /// <summary>
        /// Lays out a two-row table: the image row takes all remaining height and the label row is
        /// fixed at 20 pixels.
        /// </summary>
        private void InitializeComponent()
        {
            tableLayoutPanel = new TableLayoutPanel();
            pictureLabel = new Label();
            thumbnailControl = new ThumbnailControl();
            tableLayoutPanel.SuspendLayout();
            SuspendLayout();

            // tableLayoutPanel
            tableLayoutPanel.ColumnCount = 1;
            tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            tableLayoutPanel.Controls.Add(pictureLabel, 0, 1);
            tableLayoutPanel.Controls.Add(thumbnailControl, 0, 0);
            tableLayoutPanel.Dock = DockStyle.Fill;
            tableLayoutPanel.GrowStyle = TableLayoutPanelGrowStyle.FixedSize;
            tableLayoutPanel.Location = new Point(0, 0);
            tableLayoutPanel.Name = "tableLayoutPanel";
            tableLayoutPanel.RowCount = 2;
            tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tableLayoutPanel.Size = new Size(202, 202);
            tableLayoutPanel.TabIndex = 2;
            tableLayoutPanel.Click += new EventHandler(control_Click);

            // pictureLabel
            pictureLabel.BackColor = Color.Transparent;
            pictureLabel.Dock = DockStyle.Fill;
            pictureLabel.Location = new Point(3, 182);
            pictureLabel.Name = "pictureLabel";
            pictureLabel.Size = new Size(196, 20);
            pictureLabel.TabIndex = 1;
            pictureLabel.TextAlign = ContentAlignment.TopCenter;
            pictureLabel.Click += new EventHandler(control_Click);

            // thumbnailControl
            thumbnailControl.BackgroundImageLayout = ImageLayout.Zoom;
            thumbnailControl.Dock = DockStyle.Fill;
            thumbnailControl.Location = new Point(3, 3);
            thumbnailControl.Name = "thumbnailControl";
            thumbnailControl.NoThumbnailText = "";
            thumbnailControl.Size = new Size(196, 176);
            thumbnailControl.TabIndex = 2;

            // WindowsThumbnail
            Controls.Add(tableLayoutPanel);
            Name = "WindowsThumbnail";
            Size = new Size(202, 202);
            Click += new EventHandler(control_Click);
            tableLayoutPanel.ResumeLayout(false);
            ResumeLayout(false);
        }

        #region Private class for the thumbnail loader thread pool

        /// <summary>
        /// Readonly pair of a semaphore and a file path, both set only through the constructor.
        /// </summary>
        private class AsyncArgs
        {
            public readonly Semaphore AsyncThumbnailSemaphore;
            public readonly string FilePath;

            public AsyncArgs(Semaphore asyncThumbnailSemaphore, string filePath)
            {
                AsyncThumbnailSemaphore = asyncThumbnailSemaphore;
                FilePath = filePath;
            }
        }

        /// <summary>
        /// Readonly pair of a semaphore and image bytes, both set only through the constructor.
        /// </summary>
        private class AsyncResult
        {
            public readonly Semaphore AsyncThumbnailSemaphore;
            public readonly byte[] ImageBytes;

            public AsyncResult(Semaphore asyncThumbnailSemaphore, byte[] imageBytes)
            {
                AsyncThumbnailSemaphore = asyncThumbnailSemaphore;
                ImageBytes = imageBytes;
            }
        }

        #endregion

        #region Public stuff

        private Point LastKnownLocation { get; set; }
        /// <summary>
        /// Set only by SetImage; the delete dialog, the recycle-bin move and the image editor all
        /// read it.
        /// </summary>
        public string ImageLocation { get; private set; }

        /// <summary>
        /// The getter returns the shortened label text, not the full name that was assigned.
        /// </summary>
        public override string Text
        {
            get
            {
                return pictureLabel.Text;
            }
            set
            {
                // Names longer than 16 characters keep their first 16 plus " ...":
                // "beach_sunset_panorama.jpg" becomes "beach_sunset_pan ...".
                pictureLabel.Text = value.Length > 16 ? (value.Substring(0, 16) + " ...") : value;
            }
        }

        public void SetImage(string filePath)
        {
            ImageLocation = filePath;
            // Path.GetFileName drops the directory, so the label shows only the file name.
            Text = Path.GetFileName(filePath);

            m_FileInfo = new FileInfo(filePath);

            // Begin loading thumbnail to the picture box
            thumbnailControl.LoadThumbnailAsync(filePath);
        }

        public bool HasThumbnailBeenUsed
        {
            get
            {
                return m_HasThumbnailBeenUsed;
            }
            set
            {
                m_HasThumbnailBeenUsed = value;
                // Recomputing here means setting the flag is enough to update the background.
                BackColor = GetCurrentBackgroundColor();
            }
        }

        public bool IsThumbnailSelected
        {
            get
            {
                return m_IsThumbnailSelected;
            }
            set
            {
                m_IsThumbnailSelected = value;
                // Setting this property alone does not raise OnThumbnailActivated; only the mouse
                // handlers do.
                BackColor = GetCurrentBackgroundColor();
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// The bool carries the thumbnail's new selection state.
        /// </summary>
        public delegate void WindowsThumbnailBecameActiveEventHandler(object sender, bool e);
        public event EventHandler OnCustomClick;

        /// <summary>
        /// Matches the event's signature and sets selection from the argument without raising the
        /// event again, so wiring it to another thumbnail's OnThumbnailActivated mirrors that state
        /// without feedback loops.
        /// </summary>
        public void WindowsThumbnail_OnThumbnailActivated(object sender, bool e)
        {
            try
            {
                IsThumbnailSelected = e;
                Invalidate();
            }
            catch (Exception exc)
            {
                ErrorHandlers.HandleException(this, exc);
            }
        }

        #endregion
    }
}

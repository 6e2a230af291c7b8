/*
 * A user control that shows one photo slot: a title, a thumbnail, a caption label and an editable
 * description combo box. It keeps the image path and the two text lines, and raises
 * OnPhotoAddendaFrameChanged with all three whenever any of them changes. The image can arrive in
 * three ways: by dropping a WindowsThumbnail, by pasting a clipboard image, or through the image
 * editor opened by a double-click. Each way saves or copies the image to a file on disk and then
 * assigns ImageLocation. Clicks anywhere on the frame raise OnCustomClick, and the "+" button
 * appends the current description to a shared file before raising OnPhotographDescriptionAdded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Branevik.Lib.Gui;
using Branevik.Lib.Util;
using Branevik.PhotoManager.Properties;
using Branevik.PhotoManager.Forms;
using Branevik.PhotoManager.Classes;
using Branevik.PhotoManager.Classes.Utilities;

namespace Branevik.PhotoManager.Controls
{
    public class PhotoAddendaFrameEx : UserControl, IPhotoAddendaFrame
    {
        private ThumbnailControl picMain;
        private Label lblLine1;
        private ContextMenuStrip contextMenuStrip;
        private Label lblDescription;
        private ComboBox ddlLine2;
        private ToolStripMenuItem clearPhotoToolStripMenuItem;
        private Button btnAddPhotoDescription;
        private ToolStripMenuItem pasteFromClipboardToolStripMenuItem;
        private TableLayoutPanel tableLayoutPanel;
        private IContainer components;
        private ToolTip toolTip;
        /// <summary>
        /// Supplies the folder and file paths used by paste, drop and the saved-description button.
        /// </summary>
        readonly AppraiseItManager m_AppraiseItManager;

        public PhotoAddendaFrameEx(AppraiseItManager manager)
        {
            // InitializeComponent has to run first, because SetEventHandlers attaches handlers to
            // the child controls it creates.
            InitializeComponent();
            m_AppraiseItManager = manager;
            SetEventHandlers();
            LoadContextMenuStrip();
        }

        /// <summary>
        /// Releases the child controls and the context menu built in code, then lets the base class
        /// finish disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (picMain != null)
                    picMain.Dispose();
                if (lblLine1 != null)
                    lblLine1.Dispose();
                if (contextMenuStrip != null)
                    contextMenuStrip.Dispose();
                if (lblDescription != null)
                    lblDescription.Dispose();
                if (ddlLine2 != null)
                    ddlLine2.Dispose();
                if (clearPhotoToolStripMenuItem != null)
                    clearPhotoToolStripMenuItem.Dispose();
                if (btnAddPhotoDescription != null)
                    btnAddPhotoDescription.Dispose();
                if (pasteFromClipboardToolStripMenuItem != null)
                    pasteFromClipboardToolStripMenuItem.Dispose();
                if (tableLayoutPanel != null)
                    tableLayoutPanel.Dispose();
                if (toolTip != null)
                    toolTip.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Wires the same mouse-move and drag handlers to the frame and to each visible child, so
        /// dragging out of or dropping onto any part of the frame behaves alike.
        /// </summary>
        private void SetEventHandlers()
        {
            AllowDrop = true;

            MouseMove += Control_MouseMove;
            tableLayoutPanel.MouseMove += Control_MouseMove;
            picMain.MouseMove += Control_MouseMove;
            lblLine1.MouseMove += Control_MouseMove;
            lblDescription.MouseMove += Control_MouseMove;

            DragEnter += Control_DragEnter;
            tableLayoutPanel.DragEnter += Control_DragEnter;
            picMain.DragEnter += Control_DragEnter;
            lblLine1.DragEnter += Control_DragEnter;
            lblDescription.DragEnter += Control_DragEnter;

            DragDrop += Control_DragDrop;
            tableLayoutPanel.DragDrop += Control_DragDrop;
            picMain.DragDrop += Control_DragDrop;
            lblLine1.DragDrop += Control_DragDrop;
            lblDescription.DragDrop += Control_DragDrop;

            // Typing in the combo box or changing the caption label raises the change event with
            // the current path and lines.
            lblLine1.TextChanged += TextBox_TextChanged;
            ddlLine2.TextChanged += TextBox_TextChanged;
        }

        /// <summary>
        /// Replaces the combo box choices with the given list in its order; the current text of the
        /// box is kept, and a null list throws.
        /// </summary>
        public void LoadPhotoDescriptionList(List<string> photoDescriptions)
        {
            ddlLine2.Items.Clear();
            foreach (string photoDescription in photoDescriptions)
            {
                ddlLine2.Items.Add(photoDescription);
            }
        }

        /// <summary>
        /// Builds the right-click menu in code rather than in InitializeComponent and makes it the
        /// control's own context menu, so it opens from any part of the frame.
        /// </summary>
        private void LoadContextMenuStrip()
        {
            contextMenuStrip = new ContextMenuStrip();
            clearPhotoToolStripMenuItem = new ToolStripMenuItem();
            pasteFromClipboardToolStripMenuItem = new ToolStripMenuItem();
            contextMenuStrip.Items.AddRange(new ToolStripItem[] { clearPhotoToolStripMenuItem, pasteFromClipboardToolStripMenuItem });
            contextMenuStrip.Name = "contextMenuStrip1";
            contextMenuStrip.Size = new System.Drawing.Size(187, 48);
            clearPhotoToolStripMenuItem.Name = "clearPhotoToolStripMenuItem";
            clearPhotoToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            clearPhotoToolStripMenuItem.Text = "Clear Photo";
            clearPhotoToolStripMenuItem.Click += clearPhotoToolStripMenuItem_Click;
            pasteFromClipboardToolStripMenuItem.Name = "pasteFromClipboardToolStripMenuItem";
            pasteFromClipboardToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            pasteFromClipboardToolStripMenuItem.Text = "Paste from Clipboard";
            pasteFromClipboardToolStripMenuItem.Click += pasteFromClipboardToolStripMenuItem_Click;
            ContextMenuStrip = contextMenuStrip;
        }

        /// <summary>
        /// Holds the path of the displayed image; null or empty means no photo.
        /// </summary>
        private String imageLocationValue;

        #region Properties

        /// <summary>
        /// Setting this always raises the change event, including when the new value equals the old
        /// one, which the image editor flow relies on to reload the thumbnail.
        /// </summary>
        public string ImageLocation
        {
            get
            {
                return imageLocationValue;
            }

            set
            {
                imageLocationValue = value;
                // Both null and "" count as no image, so the thumbnail is cleared instead of
                // loaded.
                bool hasImageLocation = imageLocationValue != null && imageLocationValue.Length > 0;

                if (!hasImageLocation)
                {
                    picMain.ClearThumbnail();
                }
                else
                {
                    picMain.LoadThumbnailAsync(imageLocationValue);
                }

                if (OnPhotoAddendaFrameChanged != null)
                {
                    OnPhotoAddendaFrameChanged(this, new PhotoFrameEventArgs(imageLocationValue, Line1, Line2));
                }
            }
        }

        /// <summary>
        /// Caption shown under the picture; setting it raises the change event with the new text.
        /// </summary>
        public string Line1
        {
            get
            {
                return lblLine1.Text;
            }
            set
            {
                lblLine1.Text = value;
                if (OnPhotoAddendaFrameChanged != null)
                {
                    OnPhotoAddendaFrameChanged(this, new PhotoFrameEventArgs(ImageLocation, Line1, Line2));
                }
            }
        }

        /// <summary>
        /// Description text from the combo box, which may be typed freely or picked from the loaded
        /// list.
        /// </summary>
        public string Line2
        {
            get
            {
                return ddlLine2.Text;
            }
            set
            {
                ddlLine2.Text = value;
                if (OnPhotoAddendaFrameChanged != null)
                {
                    OnPhotoAddendaFrameChanged(this, new PhotoFrameEventArgs(ImageLocation, Line1, Line2));
                }
            }
        }

        /// <summary>
        /// Title shown above the picture; unlike the other text properties, changing it raises no
        /// event.
        /// </summary>
        public string FrameDescription
        {
            get
            {
                return lblDescription.Text;
            }
            set
            {
                lblDescription.Text = value;
            }
        }

        /// <summary>
        /// Enables or disables the description combo box, so when false the description can't be
        /// picked or typed.
        /// </summary>
        public bool AllowCustomFrameDescription
        {
            get
            {
                return ddlLine2.Enabled;
            }
            set
            {
                ddlLine2.Enabled = value;
            }
        }

        /// <summary>
        /// Plain stored identifier; the control itself never reads it.
        /// </summary>
        public string FrameID { get; set; }

        #endregion

        /// <summary>
        /// Lays out a 4-row, 2-column table: a 26 px title row, a picture row taking the remaining
        /// height, a 23 px caption row spanning both columns, and a 26 px row with the combo box
        /// beside the 26 px wide "+" button; picMain is configured twice and the second block (dock
        /// fill, spanning both columns) is the one that takes effect.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.picMain = new Branevik.Lib.Gui.ThumbnailControl();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.btnAddPhotoDescription = new System.Windows.Forms.Button();
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.lblDescription = new System.Windows.Forms.Label();
            this.lblLine1 = new System.Windows.Forms.Label();
            this.ddlLine2 = new System.Windows.Forms.ComboBox();
            this.tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // picMain
            // 
            this.picMain.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.picMain.Location = new System.Drawing.Point(0, 0);
            this.picMain.Margin = new System.Windows.Forms.Padding(4);
            this.picMain.Name = "picMain";
            this.picMain.NoThumbnailText = "";
            this.picMain.Size = new System.Drawing.Size(200, 185);
            this.picMain.TabIndex = 0;
            // 
            // btnAddPhotoDescription
            // 
            this.btnAddPhotoDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnAddPhotoDescription.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnAddPhotoDescription.Location = new System.Drawing.Point(142, 159);
            this.btnAddPhotoDescription.Margin = new System.Windows.Forms.Padding(3, 1, 3, 4);
            this.btnAddPhotoDescription.Name = "btnAddPhotoDescription";
            this.btnAddPhotoDescription.Size = new System.Drawing.Size(20, 21);
            this.btnAddPhotoDescription.TabIndex = 6;
            this.btnAddPhotoDescription.Text = "+";
            this.toolTip.SetToolTip(this.btnAddPhotoDescription, "Save Description");
            this.btnAddPhotoDescription.UseVisualStyleBackColor = true;
            this.btnAddPhotoDescription.Click += new System.EventHandler(this.btnAddPhotoDescription_Click);
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.ColumnCount = 2;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel.Controls.Add(this.lblDescription, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.picMain, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.btnAddPhotoDescription, 1, 3);
            this.tableLayoutPanel.Controls.Add(this.lblLine1, 0, 2);
            this.tableLayoutPanel.Controls.Add(this.ddlLine2, 0, 3);
            this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.FixedSize;
            this.tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 4;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel.Size = new System.Drawing.Size(165, 184);
            this.tableLayoutPanel.TabIndex = 7;
            this.tableLayoutPanel.Click += new System.EventHandler(this.control_Click);
            // 
            // lblDescription
            // 
            this.lblDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDescription.Location = new System.Drawing.Point(3, 3);
            this.lblDescription.Margin = new System.Windows.Forms.Padding(3);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(133, 20);
            this.lblDescription.TabIndex = 3;
            this.lblDescription.Text = "Title";
            this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblDescription.Click += new System.EventHandler(this.control_Click);
            // 
            // lblLine1
            // 
            this.tableLayoutPanel.SetColumnSpan(this.lblLine1, 2);
            this.lblLine1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblLine1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblLine1.Location = new System.Drawing.Point(3, 138);
            this.lblLine1.Margin = new System.Windows.Forms.Padding(3);
            this.lblLine1.Name = "lblLine1";
            this.lblLine1.Size = new System.Drawing.Size(159, 17);
            this.lblLine1.TabIndex = 1;
            this.lblLine1.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.lblLine1.Click += new System.EventHandler(this.control_Click);
            // 
            // ddlLine2
            // 
            this.ddlLine2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ddlLine2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.ddlLine2.FormattingEnabled = true;
            this.ddlLine2.Location = new System.Drawing.Point(3, 158);
            this.ddlLine2.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.ddlLine2.Name = "ddlLine2";
            this.ddlLine2.Size = new System.Drawing.Size(133, 24);
            this.ddlLine2.TabIndex = 5;
            this.ddlLine2.SelectedIndexChanged += new System.EventHandler(this.ddlLine2_SelectedIndexChanged);
            // 
            // picMain
            // 
            this.tableLayoutPanel.SetColumnSpan(this.picMain, 2);
            this.picMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picMain.Location = new System.Drawing.Point(6, 29);
            this.picMain.Margin = new System.Windows.Forms.Padding(6, 3, 6, 3);
            this.picMain.Name = "picMain";
            this.picMain.NoThumbnailText = "";
            this.picMain.Size = new System.Drawing.Size(153, 103);
            this.picMain.TabIndex = 0;
            this.picMain.TabStop = false;
            this.picMain.Click += new System.EventHandler(this.control_Click);
            this.picMain.DoubleClick += new System.EventHandler(this.picMain_DoubleClick);
            // 
            // PhotoAddendaFrameEx
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(202)))), ((int)(((byte)(229)))), ((int)(((byte)(197)))));
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.tableLayoutPanel);
            this.Name = "PhotoAddendaFrameEx";
            this.Size = new System.Drawing.Size(165, 184);
            this.Click += new System.EventHandler(this.control_Click);
            this.tableLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #region Event Handling
        /// <summary>
        /// Carries the image path and both text lines so subscribers get the whole frame state in
        /// one call.
        /// </summary>
        public delegate void PhotoAddendaFrameChangedEventHandler(object sender, PhotoFrameEventArgs args);
        public event PhotoAddendaFrameChangedEventHandler OnPhotoAddendaFrameChanged;

        public delegate void CustomPhotographDescriptionChangedEventHandler(object sender);
        /// <summary>
        /// Raised after a description has been appended to the saved-descriptions file, so
        /// listeners can reload the list, for example through LoadPhotoDescriptionList.
        /// </summary>
        public event CustomPhotographDescriptionChangedEventHandler OnPhotographDescriptionAdded;

        /// <summary>
        /// Raised on clicks on the frame, its title, caption, picture or buttons, letting a
        /// container track which frame was last used.
        /// </summary>
        public event EventHandler OnCustomClick;

        private void TextBox_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (OnPhotoAddendaFrameChanged != null)
                {
                    OnPhotoAddendaFrameChanged(this, new PhotoFrameEventArgs(ImageLocation, Line1, Line2));
                }
            }
            catch (Exception exception)
            {
                ErrorHandlers.HandleException(this, exception);
            }
        }

        protected void clearPhotoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                ClearPhoto();
            }
            catch (Exception exception)
            {
                ErrorHandlers.HandleException(this, exception);
            }
        }

        /// <summary>
        /// Assigning through Line2 makes a pick from the list raise the change event with the
        /// chosen text.
        /// </summary>
        private void ddlLine2_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                Line2 = ddlLine2.Text;
            }
            catch (Exception exception)
            {
                ErrorHandlers.HandleException(this, exception);
            }
        }

        private void btnAddPhotoDescription_Click(object sender, EventArgs e)
        {
            try
            {
                // Raised before the file write, so the click is reported even if writing then
                // fails.
                FireOnCustomClick();

                // Opens the file in append mode, so each press adds one line and the file is
                // created if it doesn't exist; an empty box adds an empty line.
                using (StreamWriter w = new StreamWriter(m_AppraiseItManager.CustomPhotoDescriptionsFilePath, true))
                {
                    w.WriteLine(ddlLine2.Text);
                }

                if (OnPhotographDescriptionAdded != null)
                {
                    OnPhotographDescriptionAdded(this);
                }
            }
            catch (Exception exception)
            {
                ErrorHandlers.HandleException(this, exception);
            }
        }

        private void pasteFromClipboardToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (Clipboard.ContainsImage())
                {
                    using (Image img = Clipboard.GetImage())
                    {
                        // Saves under a new unique name in the private folder, so a paste never
                        // overwrites an earlier photo; the image is written as JPEG whatever its
                        // clipboard format.
                        string filePath = IOUtility.CreateUniqueFilePath(m_AppraiseItManager.PrivateDir, ".jpg");
                        img.Save(filePath, System.Drawing.Imaging.ImageFormat.Jpeg);

                        // Assigned only after the file exists, so the thumbnail load and change
                        // event see a complete file.
                        ImageLocation = filePath;
                    }
                }
                else
                {
                    string caption = Resources.MsgBoxTitle_Notice;
                    string msg = Resources.ErrMsg_NoImageDataInClipboard;
                    MessageBox.Show(msg, caption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception exception)
            {
                ErrorHandlers.HandleException(this, exception);
            }
        }

        private void picMain_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                // The editor works on the image file in place; an empty or null path is passed on
                // as it is.
                using (var editor = new frmImageEditor())
                {
                    editor.FilePath = ImageLocation;
                    editor.ShowDialog(this);
                    // Reassigning the same path runs the setter again, reloading the thumbnail
                    // from the file the editor may have changed and raising the change event.
                    ImageLocation = ImageLocation;
                }

            }
            catch (Exception exception)
            {
                ErrorHandlers.HandleException(this, exception);
            }
        }

        /// <summary>
        /// Asks for confirmation before clearing; the click is reported whether or not the user
        /// agrees.
        /// </summary>
        private void closeButton1_Click(object sender, EventArgs e)
        {
            try
            {
                string message = Resources.ErrMsg_ConfirmClearPhoto;
                string caption = Resources.MsgBoxTitle_Delete;
                DialogResult result = MessageBox.Show(message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    ClearPhoto();
                }
                FireOnCustomClick();
            }
            catch (Exception exception)
            {
                ErrorHandlers.HandleException(this, exception);
            }
        }

        private void control_Click(object sender, EventArgs e)
        {
            try
            {
                FireOnCustomClick();
            }
            catch (Exception exception)
            {
                ErrorHandlers.HandleException(this, exception);
            }
        }

        /// <summary>
        /// Setting the path to "" clears the thumbnail; the frame's text lines are left as they
        /// are.
        /// </summary>
        private void ClearPhoto()
        {
            ImageLocation = "";
            if (OnPhotoAddendaFrameChanged != null)
            {
                OnPhotoAddendaFrameChanged(this, new PhotoFrameEventArgs("", Line1, Line2));
            }
        }

        private void FireOnCustomClick()
        {
            if (OnCustomClick != null)
            {
                OnCustomClick(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Only WindowsThumbnail data is handled; a dragged frame carries none, so GetData yields
        /// null and the drop changes nothing.
        /// </summary>
        private void Control_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                WindowsThumbnail droppedControl = (WindowsThumbnail)e.Data.GetData(typeof(WindowsThumbnail));

                if (droppedControl != null)
                {
                    string tempImageDir = m_AppraiseItManager.TempImageFolder;
                    // A fresh GUID name keeps each dropped copy separate, even when the same
                    // source is dropped twice.
                    string filePath = Path.Combine(tempImageDir, Guid.NewGuid() + ".jpg");

                    if (!Directory.Exists(tempImageDir))
                    {
                        Directory.CreateDirectory(tempImageDir);
                    }

                    // The file is copied before the source may be recycled below, so the frame
                    // keeps its own copy either way.
                    File.Copy(droppedControl.ImageLocation, filePath);
                    ImageLocation = filePath;

                    // With automatic recycling the source thumbnail is hidden and its file sent to
                    // the recycle bin; otherwise it stays and is redrawn with its used flag set.
                    if (Settings.Default.AutomaticallyRecycleImages)
                    {
                        droppedControl.Hide();
                        Classes.Utilities.IOUtility.MoveToRecycleBin(droppedControl.ImageLocation);
                    }
                    else
                    {
                        droppedControl.HasThumbnailBeenUsed = true;
                        droppedControl.Invalidate();
                    }
                    // Marks the session as having unsaved changes.
                    Settings.Default.HasSavedChanges = false;
                }
            }
            catch (Exception exception)
            {
                ErrorHandlers.HandleException(this, exception);
            }
        }

        /// <summary>
        /// Offers Copy for thumbnails and for frames of either frame type; for any other data the
        /// effect is left unchanged and the drop is refused.
        /// </summary>
        private void Control_DragEnter(object sender, DragEventArgs e)
        {
            try
            {
                IDataObject data = e.Data;
                if (data.GetDataPresent(typeof(WindowsThumbnail)))
                {
                    e.Effect = DragDropEffects.Copy;
                }
                else
                {
                    if (data.GetDataPresent(typeof(PhotoAddendaFrameEx)) || data.GetDataPresent(typeof(PhotoAddendaFrame)))
                    {
                        e.Effect = DragDropEffects.Copy;
                    }
                }
            }
            catch (Exception exception)
            {
                ErrorHandlers.HandleException(this, exception);
            }
        }

        /// <summary>
        /// Any mouse move with the left button held starts a drag carrying this frame, which
        /// DragEnter on other frames recognizes; DoDragDrop blocks until that drag ends.
        /// </summary>
        private void Control_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Left)
                {
                    DoDragDrop(this, DragDropEffects.Copy | DragDropEffects.Move);
                }
            }
            catch (Exception exception)
            {
                ErrorHandlers.HandleException(this, exception);
            }
        }
        #endregion

        private Point LastKnownLocation { get; set; }
    }
}

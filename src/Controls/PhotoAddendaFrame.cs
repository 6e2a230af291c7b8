/*
 * Shows one photo slot: a bold title with a close button, a thumbnail, and two caption lines
 * underneath, all laid out in a four-row table. An image reaches the slot in three ways: pasting
 * from the clipboard, dropping a WindowsThumbnail, or a caller assigning ImageLocation. Pasted and
 * dropped images are first written to a new file in a folder supplied by the AppraiseItManager.
 * Changes to the image path or the captions are reported through OnPhotoAddendaFrameChanged, and a
 * click on any part of the slot is reported as OnCustomClick. Each UI handler catches its own
 * exceptions and passes them to ErrorHandlers.HandleException.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using Branevik.PhotoManager.Forms;
using System.ComponentModel;
using Branevik.PhotoManager.Classes;
using Branevik.PhotoManager.Classes.Utilities;
using System.IO;
using Branevik.Lib.Util;

namespace Branevik.PhotoManager.Controls
{

    public class PhotoAddendaFrame : UserControl, IPhotoAddendaFrame
    {
        #region Fields

        private Branevik.Lib.Gui.ThumbnailControl picMain;
        private Label lblLine1;
        private ContextMenuStrip contextMenuStrip;
        private Label lblDescription;
        private Branevik.Lib.Gui.CloseButton closeButton1;
        private Label lblLine2;
        private ToolStripMenuItem clearPhotoToolStripMenuItem;
        private ToolStripMenuItem pasteFromClipboardToolStripMenuItem;
        private TableLayoutPanel tableLayoutPanel;

        /// <summary>
        /// Supplies PrivateDir for pasted images and TempImageFolder for dropped ones, so pasting
        /// and dropping both need a non-null manager.
        /// </summary>
        private AppraiseItManager m_AppraiseItManager;
        /// <summary>
        /// Backing value for ImageLocation; it may be null or empty, and both mean the slot has no
        /// image.
        /// </summary>
        private string imageLocationValue;

        #endregion

        #region Constructor

        public PhotoAddendaFrame(AppraiseItManager manager)
        {
            InitializeComponent();
            this.m_AppraiseItManager = manager;
            // SetEventHandlers attaches to child controls that InitializeComponent creates, so
            // this order cannot be swapped.
            SetEventHandlers();
            // The menu is built in code rather than in InitializeComponent and is then assigned to
            // this control's ContextMenuStrip, which offers Clear Photo and Paste from Clipboard
            // on right-click.
            LoadContextMenuStrip();
        }

        #endregion



       

        #region Override: Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (picMain             != null) picMain            .Dispose();
                if (lblLine1            != null) lblLine1           .Dispose();
                // The context menu is not in the Controls collection, so it is disposed explicitly
                // here along with the child controls.
                if (contextMenuStrip    != null) contextMenuStrip   .Dispose();
                if (lblDescription      != null) lblDescription     .Dispose();
                if (closeButton1        != null) closeButton1       .Dispose();
                if (lblLine2            != null) lblLine2           .Dispose();
                if (clearPhotoToolStripMenuItem        != null) clearPhotoToolStripMenuItem        .Dispose();
                if (pasteFromClipboardToolStripMenuItem!= null) pasteFromClipboardToolStripMenuItem.Dispose();
                if (tableLayoutPanel    != null) tableLayoutPanel   .Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion



        #region Component Designer generated code

        /// <summary>
        /// Column 0 stretches and column 1 is a fixed 26 px for the close button; the rows are
        /// title (26 px), thumbnail (the rest) and the two captions (23 px and 26 px). For the 184
        /// px design height the thumbnail row gets 184 − 26 − 23 − 26 = 109 px. The thumbnail and
        /// captions span both columns, and FixedSize keeps the table at 2×4. Every part's Click
        /// goes to control_Click except the close button, which has its own handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel = new TableLayoutPanel();
            this.lblDescription = new Label();
            this.lblLine2 = new Label();
            this.lblLine1 = new Label();
            this.picMain = new Branevik.Lib.Gui.ThumbnailControl();
            this.closeButton1 = new Branevik.Lib.Gui.CloseButton();
            this.tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.ColumnCount = 2;
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 26F));
            this.tableLayoutPanel.Controls.Add(this.lblDescription, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.lblLine2, 0, 3);
            this.tableLayoutPanel.Controls.Add(this.lblLine1, 0, 2);
            this.tableLayoutPanel.Controls.Add(this.picMain, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.closeButton1, 1, 0);
            this.tableLayoutPanel.Dock = DockStyle.Fill;
            this.tableLayoutPanel.GrowStyle = TableLayoutPanelGrowStyle.FixedSize;
            this.tableLayoutPanel.Location = new Point(0, 0);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 4;
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 26F));
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 26F));
            this.tableLayoutPanel.Size = new Size(165, 184);
            this.tableLayoutPanel.TabIndex = 7;
            this.tableLayoutPanel.Click += new EventHandler(this.control_Click);
            // 
            // lblDescription
            // 
            this.lblDescription.Dock = DockStyle.Fill;
            this.lblDescription.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblDescription.Location = new Point(3, 3);
            this.lblDescription.Margin = new Padding(3);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new Size(133, 20);
            this.lblDescription.TabIndex = 3;
            this.lblDescription.Text = "Title";
            this.lblDescription.TextAlign = ContentAlignment.MiddleLeft;
            this.lblDescription.Click += new EventHandler(this.control_Click);
            // 
            // lblLine2
            // 
            this.lblLine2.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tableLayoutPanel.SetColumnSpan(this.lblLine2, 2);
            this.lblLine2.FlatStyle = FlatStyle.System;
            this.lblLine2.Location = new Point(3, 161);
            this.lblLine2.Margin = new Padding(3);
            this.lblLine2.Name = "lblLine2";
            this.lblLine2.Size = new Size(159, 20);
            this.lblLine2.TabIndex = 6;
            this.lblLine2.TextAlign = ContentAlignment.MiddleCenter;
            this.lblLine2.Click += new EventHandler(this.control_Click);
            // 
            // lblLine1
            // 
            this.lblLine1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tableLayoutPanel.SetColumnSpan(this.lblLine1, 2);
            this.lblLine1.FlatStyle = FlatStyle.System;
            this.lblLine1.Location = new Point(3, 138);
            this.lblLine1.Margin = new Padding(3);
            this.lblLine1.Name = "lblLine1";
            this.lblLine1.Size = new Size(159, 17);
            this.lblLine1.TabIndex = 1;
            this.lblLine1.TextAlign = ContentAlignment.BottomCenter;
            this.lblLine1.Click += new EventHandler(this.control_Click);
            // 
            // picMain
            // 
            this.tableLayoutPanel.SetColumnSpan(this.picMain, 2);
            this.picMain.Dock = DockStyle.Fill;
            this.picMain.Location = new Point(6, 29);
            this.picMain.Margin = new Padding(6, 3, 6, 3);
            this.picMain.Name = "picMain";
            this.picMain.NoThumbnailText = "";
            this.picMain.Size = new Size(153, 103);
            this.picMain.TabIndex = 0;
            this.picMain.TabStop = false;
            this.picMain.Click += new EventHandler(this.control_Click);
            this.picMain.DoubleClick += new EventHandler(this.picMain_DoubleClick);
            // 
            // closeButton1
            // 
            this.closeButton1.BackColor = SystemColors.ControlLightLight;
            this.closeButton1.Dock = DockStyle.Fill;
            this.closeButton1.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.closeButton1.Location = new Point(143, 4);
            this.closeButton1.Margin = new Padding(4);
            this.closeButton1.Name = "closeButton1";
            this.closeButton1.Size = new Size(18, 18);
            this.closeButton1.TabIndex = 5;
            this.closeButton1.UseVisualStyleBackColor = false;
            this.closeButton1.Click += new EventHandler(this.closeButton1_Click);
            // 
            // PhotoAddendaFrame
            // 
            this.BackColor = Color.FromArgb(202, 229, 197);
            this.BorderStyle = BorderStyle.FixedSingle;
            this.Controls.Add(this.tableLayoutPanel);
            this.Name = "PhotoAddendaFrame";
            this.Size = new Size(165, 184);
            this.Click += new EventHandler(this.control_Click);
            this.tableLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

       

        #region Methods: Load Event Handlers
        private void SetEventHandlers()
        {

            //----------  wire the MouseMove (for DragAndDrop)

            this.AllowDrop = true;

            // Mouse and drag events go to whichever control is under the pointer, not to its
            // parent, so the frame and every child except the close button get the same three
            // handlers.
            MouseMove += new MouseEventHandler(Control_MouseMove);
            picMain.MouseMove += new MouseEventHandler(Control_MouseMove);
            tableLayoutPanel.MouseMove += new MouseEventHandler(Control_MouseMove);
            lblLine1.MouseMove += new MouseEventHandler(Control_MouseMove);
            lblLine2.MouseMove += new MouseEventHandler(Control_MouseMove);
            lblDescription.MouseMove += new MouseEventHandler(Control_MouseMove);

            DragEnter += new DragEventHandler(Control_DragEnter);
            picMain.DragEnter += new DragEventHandler(Control_DragEnter);
            tableLayoutPanel.DragEnter += new DragEventHandler(Control_DragEnter);
            lblLine1.DragEnter += new DragEventHandler(Control_DragEnter);
            lblLine2.DragEnter += new DragEventHandler(Control_DragEnter);
            lblDescription.DragEnter += new DragEventHandler(Control_DragEnter);

            DragDrop += new DragEventHandler(Control_DragDrop);
            picMain.DragDrop += new DragEventHandler(Control_DragDrop);
            tableLayoutPanel.DragDrop += new DragEventHandler(Control_DragDrop);
            lblLine2.DragDrop += new DragEventHandler(Control_DragDrop);
            lblLine1.DragDrop += new DragEventHandler(Control_DragDrop);
            lblDescription.DragDrop += new DragEventHandler(Control_DragDrop);

            // Caption changes made through Line1 and Line2 also arrive here, so
            // TextBox_TextChanged raises the change event as well.
            lblLine1.TextChanged += new EventHandler(TextBox_TextChanged);
            lblLine2.TextChanged += new EventHandler(TextBox_TextChanged);
        }

        private void LoadContextMenuStrip()
        {

            contextMenuStrip = new ContextMenuStrip();
            clearPhotoToolStripMenuItem = new ToolStripMenuItem();
            pasteFromClipboardToolStripMenuItem = new ToolStripMenuItem();

            this.contextMenuStrip.Items.AddRange(new ToolStripItem[] {
            this.clearPhotoToolStripMenuItem,
            this.pasteFromClipboardToolStripMenuItem});
            this.contextMenuStrip.Name = "contextMenuStrip1";
            this.contextMenuStrip.Size = new Size(187, 48);

            this.clearPhotoToolStripMenuItem.Name = "clearPhotoToolStripMenuItem";
            this.clearPhotoToolStripMenuItem.Size = new Size(186, 22);
            this.clearPhotoToolStripMenuItem.Text = "Clear Photo";
            this.clearPhotoToolStripMenuItem.Click += new EventHandler(clearPhotoToolStripMenuItem_Click);

            this.pasteFromClipboardToolStripMenuItem.Name = "pasteFromClipboardToolStripMenuItem";
            this.pasteFromClipboardToolStripMenuItem.Size = new Size(186, 22);
            this.pasteFromClipboardToolStripMenuItem.Text = "Paste from Clipboard";
            this.pasteFromClipboardToolStripMenuItem.Click += new EventHandler(pasteFromClipboardToolStripMenuItem_Click);

            this.ContextMenuStrip = contextMenuStrip;
        }


        #endregion



       

        #region Properties And Methods

        // interface Properties
        /// <summary>
        ///Gets Or Sets The full path of the file that contains this Image.  Null or an empty string clears the image.
        /// </summary>
        public string ImageLocation
        {
            get {           return imageLocationValue;}
            set 
            {
                // The value is stored first so that the event raised below, which reads
                // ImageLocation, reports the new path. Assigning the same path again reloads the
                // thumbnail, and picMain_DoubleClick relies on that.
                imageLocationValue = value;
                // if the image location if null or empty, clear the image either way
                if ( imageLocationValue == null || imageLocationValue.Length == 0)
                {
                    // clear the image
                    picMain.ClearThumbnail();
                }
                else
                {
                    // load the thumbnail of the image
                    picMain.LoadThumbnailAsync( imageLocationValue );
                }

                // keep the interface up to date
                if ( OnPhotoAddendaFrameChanged != null ) OnPhotoAddendaFrameChanged(this, new PhotoFrameEventArgs(imageLocationValue, Line1 , Line2));
            }
        }

        

        /// <summary>
        /// Gets Or Sets The text of the first caption line
        /// </summary>
        public string Line1
        {

            get           {return lblLine1.Text;}
            // Setting lblLine1.Text raises TextChanged when the text differs, so listeners can get
            // the change event both from TextBox_TextChanged and from this setter.
            set
            {
                // A null value throws on the Length check below after the label text has already
                // been set; an empty string hides the label, and text shows it again.
                lblLine1.Text = value;

                // if the string is empty hide the label
                lblLine1.Visible = value.Length > 0;

                // keep the interface up to date
                if ( OnPhotoAddendaFrameChanged != null ) OnPhotoAddendaFrameChanged(this, new PhotoFrameEventArgs(ImageLocation, Line1 , Line2));
            }
        }

        /// <summary>
        /// Gets Or Sets The text of the second caption line
        /// </summary>
        public string Line2
        {
            get             {return lblLine2.Text;}
            set
            {
                // Same rule as Line1: null throws after the text is set, an empty string hides the
                // label and text shows it.
                lblLine2.Text = value;

                // if the string is empty hide the label
                lblLine2.Visible = value.Length > 0;

                // keep the interface up to date
                if ( OnPhotoAddendaFrameChanged != null ) OnPhotoAddendaFrameChanged(this, new PhotoFrameEventArgs(ImageLocation, Line1 , Line2));
            }
        }

        /// <summary>
        ///Gets Or Sets The Frame's Description
        /// </summary>
        public string FrameDescription
        {
            get           {return lblDescription.Text;}
            // Only the title label changes; no change event is raised for the description.
            set           {lblDescription.Text = value;}
        }

        /// <summary>
        ///Gets or sets whether or not the line2 textbox can be edited.
        /// </summary>
        public bool AllowCustomFrameDescription
        {
            // Only enables or disables the second caption label; its text is left as it is.
            get             {return lblLine2.Enabled;}
            set             {lblLine2.Enabled = value;}
        }

        /// <summary>
        ///Gets Or Sets The Frame's identifier
        /// </summary>
        public string FrameID { get ; set; }


       

    // Event Definitions (for the IPhotoAddendaFrame interface implementation

        public delegate void PhotoAddendaFrameChangedEventHandler(object sender, PhotoFrameEventArgs args);
        /// <summary>
        /// Carries the current image path and both caption texts; it is raised whenever one of them
        /// is set, whether or not the value actually differs.
        /// </summary>
        public event PhotoAddendaFrameChangedEventHandler OnPhotoAddendaFrameChanged;

        /// <summary>
        /// Raised when any part of the frame is clicked, and after the close button's confirmation
        /// dialog whatever the answer.
        /// </summary>
        public event EventHandler OnCustomClick;

    // More Event handling methods

        void TextBox_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // keep the interface up to date
                if ( OnPhotoAddendaFrameChanged != null ) OnPhotoAddendaFrameChanged(this, new PhotoFrameEventArgs(ImageLocation, Line1 , Line2));
            }
            catch(Exception ex) { ErrorHandlers.HandleException(this, ex);}

        }
        #region Control Events

        protected void clearPhotoToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Clears directly, without the confirmation that the close button asks for.
                ClearPhoto();
            }
            catch(Exception ex){ErrorHandlers.HandleException(this,ex);}
        }

        private void control_Click(object sender, EventArgs e)
        {
            try
            {
                FireOnCustomClick();
            }
            catch(Exception ex){ErrorHandlers.HandleException(this,ex);}
        }

        private void pasteFromClipboardToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // If the clipboard holds no image, the user gets a notice and the frame keeps its
                // current image.
                if( Clipboard.ContainsImage() )
                    using (var img = Clipboard.GetImage())
                    {
                        // The clipboard image is re-encoded as JPEG, whatever format it came in,
                        // and saved under a path from IOUtility.CreateUniqueFilePath in the
                        // manager's PrivateDir.
                        var imageLocation = IOUtility.CreateUniqueFilePath(m_AppraiseItManager.PrivateDir, ".jpg");
                        img.Save( imageLocation, ImageFormat.Jpeg);

                        // Assigning the property is what loads the thumbnail and raises the
                        // change event.
                        this.ImageLocation = imageLocation;
                    }
                else
                {
                    string msgBoxTitle  = Branevik.PhotoManager.Properties.Resources.MsgBoxTitle_Notice;
                    string errorMessage = Branevik.PhotoManager.Properties.Resources.ErrMsg_NoImageDataInClipboard;
                    MessageBox.Show(errorMessage ,msgBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Asterisk);

                }
            }
            catch(Exception ex) {ErrorHandlers.HandleException(this, ex);}
        }

        private void picMain_DoubleClick(object sender, EventArgs e)
        {
            // Open the photo in the image editor
            try
            {
                // The editor works on the file at ImageLocation itself, and ShowDialog blocks
                // until the editor closes.
                using (var ied = new frmImageEditor())
                {
                    ied.FilePath = ImageLocation;
                    ied.ShowDialog(this);

                    // Reassigning the unchanged path reloads the thumbnail from the edited file
                    // and raises the change event.
                    ImageLocation = ImageLocation;//needed for if the thumbnail was shrunk
                }
            }
            catch(Exception ex)               
            {ErrorHandlers.HandleException(this, ex);}                
        }

        private void closeButton1_Click(object sender, EventArgs e)
        {
            try
            {
                string msgBoxQuestion = Branevik.PhotoManager.Properties.Resources.ErrMsg_ConfirmClearPhoto;
                string msgBoxTitle    = Branevik.PhotoManager.Properties.Resources.MsgBoxTitle_Delete;
                var result = MessageBox.Show(msgBoxQuestion, msgBoxTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                // Only a Yes clears the photo. FireOnCustomClick runs after either answer, because
                // the close button's Click is not wired to control_Click.
                if(result == DialogResult.Yes)
                {
                    ClearPhoto();
                }

                FireOnCustomClick();
            }
            catch(Exception ex)               {ErrorHandlers.HandleException(this, ex);}                
        }

        #endregion

        #region Events

        void ClearPhoto()
        {
            // The setter clears the thumbnail and raises the change event with the empty path.
            ImageLocation = "";
            // keep the interface up to date
            if ( OnPhotoAddendaFrameChanged != null ) OnPhotoAddendaFrameChanged(this, new PhotoFrameEventArgs("", Line1 , Line2));
        }

        /// <summary>
        /// The sender is always this frame, never the child control that was actually clicked.
        /// </summary>
        void FireOnCustomClick()
        {
            if(OnCustomClick != null) OnCustomClick(this, System.EventArgs.Empty);
        }
        #endregion

        #endregion
       


        #region Event Handlers
        protected void Control_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                // Only WindowsThumbnail data is acted on; any other dropped data leaves the frame
                // unchanged.
                var picData = (WindowsThumbnail)e.Data.GetData(typeof(WindowsThumbnail));
                if( picData != null )// dropping photo 
                {
                    #region [] Key information and Calcs


                    var outFolder = m_AppraiseItManager.TempImageFolder;
                    // Each drop gets a fresh Guid file name in TempImageFolder, so dropping the
                    // same source twice makes two separate copies.
                    var outputLocation = Path.Combine(outFolder, Guid.NewGuid().ToString() + ".jpg");

                    #endregion

                    #region [] Save to location

                        // Create the temp image folder.
                        if (!Directory.Exists(outFolder))
                            Directory.CreateDirectory(outFolder);

                    // copy the image to a new file named with a Guid.

                        File.Copy(picData.ImageLocation, outputLocation);

                    #endregion

                    #region [] process thumbnail
                    // The frame points at the copy, not the source, so the source can be recycled
                    // below without affecting what this frame shows.
                    this.ImageLocation = outputLocation;

                    // With AutomaticallyRecycleImages on, the source thumbnail is hidden and its
                    // file goes to the recycle bin. Otherwise the thumbnail stays and is redrawn
                    // marked as used.
                    if(Branevik.PhotoManager.Properties.Settings.Default.AutomaticallyRecycleImages)
                    {
                        picData.Hide();
                        Branevik.PhotoManager.Classes.Utilities.IOUtility.MoveToRecycleBin( picData.ImageLocation);
                    }
                    else
                    {
                        // show the thumbnail has been used
                        picData.HasThumbnailBeenUsed = true;
                        // render it again.
                        picData.Invalidate();
                    }

                    #endregion

                    #region [] set/reset flags
                    // HasSavedChanges is set to false after every successful drop.
                    Properties.Settings.Default.HasSavedChanges = false;
                    #endregion
                }
            }
            catch (System.Exception ex) { ErrorHandlers.HandleException(this, ex); }

        }

        

        private void Control_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            try
            {
	            IDataObject d = e.Data;
	            // WindowsThumbnail and frame data both get the Copy effect. Anything else keeps
	            // the default None effect, so the pointer shows that no drop is possible.
	            if (d.GetDataPresent(typeof(WindowsThumbnail))) e.Effect = DragDropEffects.Copy;
	            else if (d.GetDataPresent(typeof(PhotoAddendaFrameEx)) || d.GetDataPresent(typeof(PhotoAddendaFrame))  ) e.Effect = DragDropEffects.Copy;
            }
            catch(Exception ex)               {ErrorHandlers.HandleException(this, ex);}                


        }


        private Point LastKnownLocation { get; set; }

        void Control_MouseMove(object sender, MouseEventArgs e)
        {
            
	        // Drag and Drop
            try
            {
	            // Any move with the left button held starts a drag that carries this frame itself,
	            // with no minimum distance before the drag begins.
	            if (e.Button == MouseButtons.Left)	
                    DoDragDrop(this, DragDropEffects.Copy | DragDropEffects.Move);
            }
            catch(Exception ex)               {ErrorHandlers.HandleException(this, ex);}                
        }

        #endregion




        

    }
}

/*
 * A Windows Forms control that loads one image file, shows it at a chosen zoom in a scrolling
 * panel, and lets the user turn, crop, resize and change brightness or contrast before saving it
 * as JPEG. It keeps three images: imgBackup as loaded, for Reset; imgOriginal, the full-size base
 * that edits replace; and imgCurrent, the zoomed bitmap on display. Edits change imgOriginal and
 * then call UpdateZoomState, which draws a new zoomed bitmap from it and sizes the picture box to
 * match. Cropping is a mode: mouse handlers move the crop rectangle in display pixels, Paint draws
 * it, and Apply scales it back to the base. Brightness and contrast are previewed on the display,
 * and only the last preview is made again on the base when the dialog returns OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Drawing.Imaging;
using Branevik.PhotoManager.Classes.Utilities;

namespace Branevik.PhotoManager.ImageEditor
{
    public partial class ImageEditorCtrl : UserControl
    {
        /// <summary>
        /// Half the side of each 4 px handle square; GetCropHandle moves the square back by it so
        /// the square is centred on its handle point.
        /// </summary>
        private const int _CROP_HANDLE_WIDTH = 2;

        /// <summary>
        /// Zoom percent last passed to UpdateZoomState, where 100 is full size; edits redraw at
        /// this level so the zoom does not jump.
        /// </summary>
        int m_CurrentZoomLevel;
        /// <summary>
        /// Full-size base with every accepted edit in it; each zoomed display and each Save are
        /// drawn from it.
        /// </summary>
        Image imgOriginal;
        /// <summary>
        /// The image as loaded. Reset makes imgOriginal this same object, so later edits must work
        /// on copies, as rotate, crop and brightness do.
        /// </summary>
        Image imgBackup;
        /// <summary>
        /// The zoomed bitmap last drawn by UpdateZoomState. Brightness and contrast previews each
        /// start from it, so previews do not add up.
        /// </summary>
        Image imgCurrent;

        /// <summary>
        /// Path given to LoadImage; the Save button writes back over it.
        /// </summary>
        string m_FullFilePath;

        /// <summary>
        /// True from the Crop button until Apply or Cancel. It gates drawing the crop box, the
        /// resize cursors and the Enter and Escape keys, and makes UpdateZoomState cancel the crop
        /// first.
        /// </summary>
        bool m_IsCropping;
        /// <summary>
        /// Made again by each LoadImage and null until the first one.
        /// </summary>
        PictureBox m_PictureBox;

        /// <summary>
        /// The crop box in picture box coordinates. The picture box sits at (0,0) and is sized to
        /// the displayed image, so these are pixels of the zoomed image. Dragging one edge past the
        /// other leaves a negative width or height here.
        /// </summary>
        Rectangle m_cropRect;

        // The brightness or contrast change last previewed, which OK makes again on the base.
        Func<Bitmap, bool> m_LastAdjustment;

        /// <summary>
        /// Fill colour of the eight handle squares; the box outline uses the lime colour below.
        /// </summary>
        readonly Color _CROP_HANDLE_COLOR = Color.Gray;
        readonly Color _CROP_BORDER_COLOR = Color.Lime;

        #region Public Functions

        public ImageEditorCtrl()
        {
            InitializeComponent();
            m_IsCropping = false;
            this.HaveChangesBeenSaved = true;
            // A placeholder from the control size at construction; CreateCropBox replaces it each
            // time cropping starts.
            m_cropRect = new Rectangle(this.Width / 2, this.Height / 2, this.Width / 2, this.Height / 2);
            this.DoubleBuffered = true;
        }

        /// <summary>
        /// Clicking the main part of the split button opens the same zoom list as its arrow.
        /// </summary>
        void btnZoom_ButtonClick(object sender, EventArgs e)
        {
            btnZoom.ShowDropDown();
        }

        void btnOpen_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Title = "Select an Image file";
            openFileDialog.RestoreDirectory = true;
            // JPEG files are offered first and all files second; the control does not check the
            // format it reads.
            openFileDialog.Filter = "JPEG (*.jpg)|*.jpg|All Files(*.*)|*.*";
            openFileDialog.Multiselect = false;

            // Cancelling the dialog leaves the current image and path as they were.
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                LoadImage(openFileDialog.FileName);
            }
        }

        void btnTurnRight_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            // The base image is turned, on a copy so that imgBackup stays as loaded, and the
            // display is drawn again from it at the current zoom.
            imgOriginal = (Image)imgOriginal.Clone();
            imgOriginal.RotateFlip(RotateFlipType.Rotate90FlipNone);
            UpdateZoomState(m_CurrentZoomLevel);
            this.HaveChangesBeenSaved = false;
            this.Cursor = Cursors.Default;
        }

        void btnTurnLeft_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            // Same steps as turning right, but 270 degrees clockwise, which is a quarter turn
            // counterclockwise.
            imgOriginal = (Image)imgOriginal.Clone();
            imgOriginal.RotateFlip(RotateFlipType.Rotate270FlipNone);
            UpdateZoomState(m_CurrentZoomLevel);
            this.HaveChangesBeenSaved = false;
            this.Cursor = Cursors.Default;
        }

        void btnBrightnessContrast_Click(object sender, EventArgs e)
        {
            // The dialog is given this control; m_LastAdjustment is cleared so that OK without any
            // preview replays nothing from an earlier session.
            frmBrightnessContrastDialog form = new frmBrightnessContrastDialog(this);
            m_LastAdjustment = null;

            if (form.ShowDialog() == DialogResult.OK)
            {
                // On OK, the change last previewed on the display is made again on a copy of the
                // full-size base, which later zooms and Save are drawn from. On cancel, the base
                // is drawn again at the current zoom.
                Bitmap adjusted = new Bitmap(imgOriginal);
                // With no preview made, OK still swaps in an unchanged copy and marks the image as
                // changed.
                if (m_LastAdjustment != null)
                    m_LastAdjustment(adjusted);
                this.imgOriginal = adjusted;
                UpdateZoomState(m_CurrentZoomLevel);
                this.HaveChangesBeenSaved = false;
            }
            else
            {
                m_PictureBox.SuspendLayout();
                m_PictureBox.Image = imgOriginal;
                UpdateZoomState(m_CurrentZoomLevel);
                m_PictureBox.ResumeLayout();
            }
        }

        void btnSave_Click(object sender, EventArgs e)
        {
            // Save shows its own message on failure, so its result is not needed here.
            Save(m_FullFilePath);
        }

        void btnCrop_Click(object sender, EventArgs e)
        {
            // ToggleCropButtons shows Apply, Cancel and their separator, which start hidden; Apply
            // and Cancel hide them again, so each crop must end in one of the two.
            ToggleCropButtons();
            CreateCropBox();
            m_IsCropping = true;
            // Invalidate makes Paint draw the new box and handles.
            m_PictureBox.Invalidate();
        }

        void btnResize_Click(object sender, EventArgs e)
        {
            // The dialog works on the full-size base; on OK its Image becomes the new base and is
            // drawn again at the current zoom.
            frmResize resize = new frmResize(imgOriginal);

            if (resize.ShowDialog() == DialogResult.OK)
            {
                this.HaveChangesBeenSaved = false;
                imgOriginal = resize.Image;
                UpdateZoomState(m_CurrentZoomLevel);
            }
        }

        void btnApplyCropChanges_Click(object sender, EventArgs e)
        {
            ToggleCropButtons();
            // m_IsCropping is cleared before UpdateZoomState runs; otherwise UpdateZoomState would
            // call btnCancelCrop_Click, whose ToggleCropButtons would show the crop buttons again.
            m_IsCropping = false;
            // The crop area is in the coordinates of the image currently displayed, at its current
            // zoom. It is turned right side out, kept inside the displayed image and scaled to the
            // base image, which is cropped; the display is then drawn again from the base. An area
            // wholly outside the image leaves the image as it was, once CropImage has said why.
            Rectangle r = Rectangle.Intersect(
                Rectangle.FromLTRB(Math.Min(m_cropRect.Left, m_cropRect.Right), Math.Min(m_cropRect.Top, m_cropRect.Bottom),
                                   Math.Max(m_cropRect.Left, m_cropRect.Right), Math.Max(m_cropRect.Top, m_cropRect.Bottom)),
                new Rectangle(Point.Empty, m_PictureBox.Image.Size));
            // For example, a 2000 px wide base shown at 1000 px gives a scale of 2, so a display
            // area of (100,50,200,150) becomes (200,100,400,300) on the base.
            double scale = (double)imgOriginal.Width / m_PictureBox.Image.Width;
            r = new Rectangle((int)(r.X * scale), (int)(r.Y * scale), (int)(r.Width * scale), (int)(r.Height * scale));
            Image croppedImage = CropImage(imgOriginal, r);
            if (croppedImage != null)
                imgOriginal = croppedImage;
            UpdateZoomState(m_CurrentZoomLevel);
            m_PictureBox.Controls.Clear();
            // The last UpdateCursor may have left a resize or move cursor.
            this.Cursor = Cursors.Default;
            m_PictureBox.Invalidate();
            this.HaveChangesBeenSaved = false;
        }

        void btnCancelCrop_Click(object sender, EventArgs e)
        {
            // Clearing the flag first stops the resize cursors from being set by later mouse
            // moves.
            m_IsCropping = false;
            m_PictureBox.Controls.Clear();
            ToggleCropButtons();
            this.Cursor = System.Windows.Forms.Cursors.Default;
            m_PictureBox.Invalidate();
        }

        void btnReset_Click(object sender, EventArgs e)
        {
            // All three image fields point at the loaded image; the zoom menu is set back to Fit.
            m_PictureBox.Image = imgBackup;
            imgOriginal = imgBackup;
            imgCurrent = imgBackup;
            UnCheckAllZoomLevels();
            btnStretchToFit.Checked = true;
            // Fitting replaces the displayed image with a new zoomed bitmap, and later edits
            // work on copies of the base, so imgBackup stays as loaded.
            StretchImageToFitScreen();
            this.HaveChangesBeenSaved = true;
        }

        /// <summary>
        /// Returns true when the file was written. On any exception it shows the message and
        /// returns false, leaving HaveChangesBeenSaved as it was.
        /// </summary>
        public bool Save(string saveFilePath)
        {
            bool isSuccessful = true;
            try
            {
                //Backup Old File
                IOUtility.MoveToRecycleBin(saveFilePath);

                //Save New File, from the full-size base with every edit in it
                Image savedImage = ZoomImage(imgOriginal, 100);
                // The encoder is always JPEG, whatever extension the path has.
                savedImage.Save(saveFilePath, ImageFormat.Jpeg);
                HaveChangesBeenSaved = true;
            }
            catch (Exception ex)
            {
                isSuccessful = false;
                MessageBox.Show(ex.Message, "Save()");
            }
            return isSuccessful;
        }

        /// <summary>
        /// Reads the file, keeps two copies of it, replaces any earlier picture box with a new one
        /// hooked to the crop mouse and paint handlers, and shows the image with Fit checked. A
        /// missing or unreadable file throws from here to the caller.
        /// </summary>
        public void LoadImage(string fullFilePath)
        {
            // The whole file is read into memory, so the file itself is not held open while the
            // image lives.
            using (MemoryStream ms = new MemoryStream(System.IO.File.ReadAllBytes(fullFilePath)))
            {
                using (Image loadedImage = Image.FromStream(ms))
                {
                    // Image.FromStream needs its stream for the life of the image, so clones are
                    // taken before the stream and the loaded image are disposed.
                    imgOriginal = (Image)loadedImage.Clone();
                    imgBackup = (Image)loadedImage.Clone();
                }
            }
            m_FullFilePath = fullFilePath;
            if (m_PictureBox != null)
            {
                // The old picture box is removed and disposed so its handlers and image no longer
                // run or stay on screen.
                pnlMain.Controls.Remove(m_PictureBox);
                m_PictureBox.Dispose();
            }
            m_PictureBox = new PictureBox();
            m_PictureBox.Paint += new PaintEventHandler(m_PictureBox_Paint);
            m_PictureBox.MouseMove += new MouseEventHandler(m_PictureBox_MouseMove);
            m_PictureBox.MouseDown += new MouseEventHandler(m_PictureBox_MouseDown);
            m_PictureBox.MouseUp += new MouseEventHandler(m_PictureBox_MouseUp);
            m_PictureBox.Location = new Point(0, 0);
            m_PictureBox.Image = imgOriginal;
            pnlMain.Controls.Add(m_PictureBox);
            // Fit is checked here so that resizing the control fits the new image again.
            UnCheckAllZoomLevels();
            btnStretchToFit.Checked = true;
            StretchImageToFitScreen();
        }

        /// <summary>
        /// Previews a brightness change of level on the display. A level outside -255 to 255 leaves
        /// imgCurrent on display and m_LastAdjustment as it was.
        /// </summary>
        public void AlterBrightness(int level)
        {
            try
            {
                m_PictureBox.Image = imgCurrent;
                // The preview works on a copy, so imgCurrent stays unchanged for the next preview.
                Bitmap img = new Bitmap(m_PictureBox.Image);
                if (Brightness(img, level))
                {
                    m_PictureBox.Image = img;
                    // The lambda keeps level so the same change can be made again on the full-size
                    // base on OK.
                    m_LastAdjustment = b => Brightness(b, level);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Previews a contrast change the same way as AlterBrightness; a level outside -100 to 100
        /// changes nothing.
        /// </summary>
        public void AlterContrast(int level)
        {
            try
            {
                m_PictureBox.Image = imgCurrent;
                Bitmap img = new Bitmap(m_PictureBox.Image);
                if (Contrast(img, level))
                {
                    m_PictureBox.Image = img;
                    m_LastAdjustment = b => Contrast(b, level);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Adds nBrightness to every colour byte of b in place and clamps to 0 to 255; returns
        /// false, without touching b, for a value outside -255 to 255.
        /// </summary>
        unsafe private Boolean Brightness(Bitmap b, Int32 nBrightness)
        {
            if (nBrightness < -255 || nBrightness > 255)
                return false;
            // The pixels are locked as 24-bit data, three bytes a pixel, and UnlockBits writes the
            // changes back into b.
            BitmapData bmData = b.LockBits(new Rectangle(0, 0, b.Width, b.Height), ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);

            int stride = bmData.Stride;
            IntPtr Scan0 = bmData.Scan0;

            int nVal = 0;

            byte* p = (byte*)(void*)Scan0;

            // Rows are padded to the stride; for example, 101 pixels take 303 bytes, so with a
            // stride of 304 the pointer skips 1 byte after each row.
            int nOffset = stride - b.Width * 3;
            int nWidth = b.Width * 3;

            for (int y = 0; y < b.Height; ++y)
            {
                for (int x = 0; x < nWidth; ++x)
                {
                    // Blue, green and red bytes all get the same offset, for example 200 + 100 =
                    // 300, clamped to 255.
                    nVal = p[0] + nBrightness;

                    if (nVal < 0) nVal = 0;
                    if (nVal > 255) nVal = 255;

                    p[0] = (byte)nVal;

                    ++p;
                }
                p += nOffset;
            }
            b.UnlockBits(bmData);

            return true;
        }

        /// <summary>
        /// Stretches or squeezes each colour channel around mid-grey in place; returns false for a
        /// level outside -100 to 100.
        /// </summary>
        unsafe private Boolean Contrast(Bitmap sourceBitmap, Int32 nContrast)
        {
            if (nContrast < -100) return false;
            if (nContrast > 100) return false;

            // The factor is ((100 + n) / 100) squared: 50 gives 2.25, 0 gives 1 and leaves pixels
            // as they are, and -100 gives 0, which turns every channel into 127.
            double pixel = 0, contrastLevel = Math.Pow((100.0 + nContrast) / 100.0, 2);

            Int32 Red, Green, Blue;

            BitmapData sourceData = sourceBitmap.LockBits(new Rectangle(0, 0, sourceBitmap.Width, sourceBitmap.Height),
            ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);

            int stride = sourceData.Stride;
            IntPtr Scan0 = sourceData.Scan0;

            byte* p = (byte*)(void*)Scan0;

            int nOffset = stride - sourceBitmap.Width * 3;

            for (int y = 0; y < sourceBitmap.Height; ++y)
            {
                for (int x = 0; x < sourceBitmap.Width; ++x)
                {
                    // In 24-bit data the bytes of a pixel are stored blue, green, red.
                    Blue = p[0];
                    Green = p[1];
                    Red = p[2];

                    // For example, red 200 with factor 2.25: (0.784 - 0.5) * 2.25 + 0.5 = 1.139,
                    // times 255 is about 290, clamped to 255.
                    pixel = (((Red / 255.0) - 0.5) * contrastLevel) + 0.5;
                    pixel = pixel * 255;
                    pixel = pixel < 0 ? 0 : pixel;
                    pixel = pixel > 255 ? 255 : pixel;
                    p[2] = (byte)pixel;


                    pixel = (((Green / 255.0) - 0.5) * contrastLevel) + 0.5;
                    pixel = pixel * 255;
                    pixel = pixel < 0 ? 0 : pixel;
                    pixel = pixel > 255 ? 255 : pixel;
                    p[1] = (byte)pixel;

                    pixel = (((Blue / 255.0) - 0.5) * contrastLevel) + 0.5;
                    pixel = pixel * 255;
                    pixel = pixel < 0 ? 0 : pixel;
                    pixel = pixel > 255 ? 255 : pixel;
                    p[0] = (byte)pixel;


                    // Unlike Brightness, this loop counts pixels, so it moves three bytes at a
                    // time.
                    p += 3;
                }
                p += nOffset;
            }

            sourceBitmap.UnlockBits(sourceData);

            return true;
        }

        /// <summary>
        /// True after construction, a successful Save and Reset; the edit handlers set it false.
        /// </summary>
        public bool HaveChangesBeenSaved { get; set; }

        /// <summary>
        /// These three properties let the host hide the Open, Save and Zoom toolbar items.
        /// </summary>
        public bool OpenFile_Visible
        {
            get { return btnOpen.Visible; }
            set { btnOpen.Visible = value; }
        }

        public bool SaveFile_Visible
        {
            get { return btnSave.Visible; }
            set { btnSave.Visible = value; }
        }

        public bool ZoomSettings_Visible
        {
            get { return btnZoom.Visible; }
            set { btnZoom.Visible = value; }
        }

        #endregion

        #region Private Functions
        /// <summary>
        /// For example, a handle point at (100,50) gives the square (98,48) with size 4x4.
        /// </summary>
        private Rectangle GetCropHandle(Point inPoint)
        {
            return new Rectangle()
            {
                Location = new Point((inPoint.X - _CROP_HANDLE_WIDTH), (inPoint.Y - _CROP_HANDLE_WIDTH)),
                Size = new Size(4, 4)
            };
        }

        /// <summary>
        /// Centres a box a quarter the size of the displayed image; for example, an 800x600 display
        /// gives 200x150 at (300,225).
        /// </summary>
        private void CreateCropBox()
        {
            int pictureWidth = m_PictureBox.Image.Width;
            int pictureHeight = m_PictureBox.Image.Height;

            Size cropBoxSize = new Size(Convert.ToInt32(pictureWidth * .25), Convert.ToInt32(pictureHeight * .25));
            Point cropBoxPoint = new Point((pictureWidth - cropBoxSize.Width) / 2, (pictureHeight - cropBoxSize.Height) / 2);

            m_cropRect = new Rectangle(cropBoxPoint, cropBoxSize);
        }

        /// <summary>
        /// Flips the three items, so calls must alternate between showing and hiding.
        /// </summary>
        private void ToggleCropButtons()
        {
            btnApplyCropChanges.Visible = !btnApplyCropChanges.Visible;
            btnCancelCrop.Visible = !btnCancelCrop.Visible;
            toolStripSeparator4.Visible = !toolStripSeparator4.Visible;
        }

        /// <summary>
        /// Copies img to a bitmap and clones cropArea out of it, keeping its pixel format. On any
        /// exception it shows the message and returns null, so callers keep their image.
        /// </summary>
        private Image CropImage(Image img, Rectangle cropArea)
        {
            try
            {
                using (Bitmap myBitmap = new Bitmap(img))
                {
                    return myBitmap.Clone(cropArea, myBitmap.PixelFormat);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "CropImage()");
            }
            return null;
        }

        /// <summary>
        /// Straight-line distance, for example (0,0) to (3,4) is 5.
        /// </summary>
        private double GetDistance(Point pnt1, Point pnt2)
        {
            int xDif = pnt2.X - pnt1.X;
            int yDif = pnt2.Y - pnt1.Y;
            return Math.Sqrt((xDif * xDif) + (yDif * yDif));
        }

        /// <summary>
        /// Picks the cursor for the point under the mouse from the crop box as it stands: a resize
        /// cursor within 15 px of a corner or edge midpoint, a move cursor inside the box, or the
        /// default cursor.
        /// </summary>
        private void UpdateCursor(MouseEventArgs e)
        {
            Point topLeftPoint = new Point(m_cropRect.Left, m_cropRect.Top);
            Point topRightPoint = new Point(m_cropRect.Right, m_cropRect.Top);
            Point bottomLeftPoint = new Point(m_cropRect.Left, m_cropRect.Bottom);
            Point bottomRightPoint = new Point(m_cropRect.Right, m_cropRect.Bottom);

            Point topMiddlePoint = new Point(m_cropRect.X + m_cropRect.Width / 2, m_cropRect.Y);
            Point downMiddlePoint = new Point(m_cropRect.X + m_cropRect.Width / 2,
                            m_cropRect.Y + m_cropRect.Height);
            Point leftMiddlePoint = new Point(m_cropRect.X, m_cropRect.Y + m_cropRect.Height / 2);
            Point rightMiddlePoint = new Point(m_cropRect.X + m_cropRect.Width,
                           m_cropRect.Y + m_cropRect.Height / 2);
            Point currentPoint = new Point(e.X, e.Y);
            // Corners are tested before midpoints, so on a small box where both are within 15 px
            // the corner wins.
            int ClipRadius = 15;

            if (GetDistance(currentPoint, topLeftPoint) <= ClipRadius)
            {
                // The cursor is set on the control; the picture box sets none of its own and so
                // shows this one.
                this.Cursor = Cursors.SizeNWSE; return;
            }
            else if (GetDistance(currentPoint, topRightPoint) <= ClipRadius)
            {
                this.Cursor = Cursors.SizeNESW; return;
            }
            else if (GetDistance(currentPoint, bottomLeftPoint) <= ClipRadius)
            {
                this.Cursor = Cursors.SizeNESW; return;
            }
            else if (GetDistance(currentPoint, bottomRightPoint) <= ClipRadius)
            {
                this.Cursor = Cursors.SizeNWSE; return;
            }
            else if (GetDistance(currentPoint, topMiddlePoint) <= ClipRadius)
            {
                this.Cursor = Cursors.SizeNS; return;
            }
            else if (GetDistance(currentPoint, downMiddlePoint) <= ClipRadius)
            {
                this.Cursor = Cursors.SizeNS; return;
            }
            else if (GetDistance(currentPoint, rightMiddlePoint) <= ClipRadius)
            {
                this.Cursor = Cursors.SizeWE; return;
            }
            else if (GetDistance(currentPoint, leftMiddlePoint) <= ClipRadius)
            {
                this.Cursor = Cursors.SizeWE; return;
            }
            else if (m_cropRect.Contains(currentPoint))
            {
                this.Cursor = Cursors.SizeAll; return;
            }
            else
            {
                this.Cursor = Cursors.Default; return;
            }
        }

        /// <summary>
        /// Records which part of the crop box a mouse press grabbed, with the same 15 px radius and
        /// corners-first order as UpdateCursor. The handle points are refreshed first so they match
        /// the current box.
        /// </summary>
        private void SetCropEventType(MouseEventArgs e)
        {
            UpdateCropHandles();
            Point currentPoint = new Point(e.X, e.Y);
            int ClipRadius = 15;

            if (GetDistance(currentPoint, _NorthWest) <= ClipRadius)
            {
                this.CropEventType = CropEventType.NorthWest;
            }
            else if (GetDistance(currentPoint, _NorthEast) <= ClipRadius)
            {
                this.CropEventType = CropEventType.NorthEast;
            }
            else if (GetDistance(currentPoint, _SouthWest) <= ClipRadius)
            {
                this.CropEventType = CropEventType.SouthWest;
            }
            else if (GetDistance(currentPoint, _SouthEast) <= ClipRadius)
            {
                this.CropEventType = CropEventType.SouthEast;
            }
            else if (GetDistance(currentPoint, _North) <= ClipRadius)
            {
                this.CropEventType = CropEventType.North;
            }
            else if (GetDistance(currentPoint, _South) <= ClipRadius)
            {
                this.CropEventType = CropEventType.South;
            }
            else if (GetDistance(currentPoint, _West) <= ClipRadius)
            {
                this.CropEventType = CropEventType.West;
            }
            else if (GetDistance(currentPoint, _East) <= ClipRadius)
            {
                this.CropEventType = CropEventType.East;
            }
            else if (m_cropRect.Contains(currentPoint))
            {
                this.CropEventType = CropEventType.Move;
            }
            else
            {
                this.CropEventType = CropEventType.None;
            }
        }

        /// <summary>
        /// Handle points of the crop box, set by UpdateCropHandles from m_cropRect; they are
        /// refreshed before each hit test and each paint.
        /// </summary>
        Point _NorthWest;
        Point _NorthEast;
        Point _SouthWest;
        Point _SouthEast;

        Point _North;
        Point _South;
        Point _West;
        Point _East;

        /// <summary>
        /// Corners come from the box's edges and midpoints from half its width or height; for
        /// example, (100,100,200,150) puts the east handle at (300,175).
        /// </summary>
        private void UpdateCropHandles()
        {
            _NorthWest = new Point(m_cropRect.Left, m_cropRect.Top);
            _NorthEast = new Point(m_cropRect.Right, m_cropRect.Top);
            _SouthWest = new Point(m_cropRect.Left, m_cropRect.Bottom);
            _SouthEast = new Point(m_cropRect.Right, m_cropRect.Bottom);

            _North = new Point(m_cropRect.X + m_cropRect.Width / 2, m_cropRect.Y);
            _South = new Point(m_cropRect.X + m_cropRect.Width / 2, m_cropRect.Y + m_cropRect.Height);
            _West = new Point(m_cropRect.X, m_cropRect.Y + m_cropRect.Height / 2);
            _East = new Point(m_cropRect.X + m_cropRect.Width, m_cropRect.Y + m_cropRect.Height / 2);
        }

        #endregion

        #region Events

        /// <summary>
        /// Only the Fit setting depends on the control size. Exceptions, for example a resize
        /// before any image is loaded, are written to the console.
        /// </summary>
        void ImageEditorCtrl_Resize(object sender, EventArgs e)
        {
            try
            {
                if (btnStretchToFit.Checked)
                {
                    StretchImageToFitScreen();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// While cropping, Enter applies the crop and Escape cancels it; the handlers do not use
        /// their event arguments, so null is passed.
        /// </summary>
        void ImageEditorCtrl_KeyDown(object sender, KeyEventArgs e)
        {
            if (m_IsCropping)
            {
                if (e.KeyCode == Keys.Return)
                {
                    btnApplyCropChanges_Click(sender, null);
                }
                else if (e.KeyCode == Keys.Escape)
                {
                    btnCancelCrop_Click(sender, null);
                }
            }
        }

        void btnCustom_Click(object sender, EventArgs e)
        {
            // The dialog opens at the current zoom, and its ZoomLevel is applied on OK.
            frmCustomZoomScale form = new frmCustomZoomScale(m_CurrentZoomLevel);
            if (form.ShowDialog() == DialogResult.OK)
            {
                UnCheckAllZoomLevels();
                btnCustomZoom.Checked = true;
                UpdateZoomState(form.ZoomLevel);
            }
        }

        /// <summary>
        /// Set by any mouse press on the picture box and cleared on release; while set, mouse moves
        /// reshape m_cropRect.
        /// </summary>
        private bool IsCropBoxMoving { get; set; }

        /// <summary>
        /// The part of the crop box grabbed by the current press, set by SetCropEventType.
        /// </summary>
        CropEventType CropEventType { get; set; }

        /// <summary>
        /// While cropping, updates the cursor and handle points; while the button is held, rebuilds
        /// m_cropRect from its four corners after moving those that belong to the grabbed part.
        /// </summary>
        void m_PictureBox_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_IsCropping)
            {
                UpdateCursor(e);
                UpdateCropHandles();
            }

            if (IsCropBoxMoving)
            {
                Point topLeftPoint = new Point(m_cropRect.Left, m_cropRect.Top);
                Point topRightPoint = new Point(m_cropRect.Right, m_cropRect.Top);
                Point bottomLeftPoint = new Point(m_cropRect.Left, m_cropRect.Bottom);
                Point bottomRightPoint = new Point(m_cropRect.Right, m_cropRect.Bottom);
                Point location = e.Location;

                // None moves no corner, so the box is rebuilt as it was.
                switch (this.CropEventType)
                {
                    case CropEventType.East:
                        topRightPoint.X = location.X;
                        bottomRightPoint.X = location.X;
                        break;

                    case CropEventType.West:
                        topLeftPoint.X = location.X;
                        bottomLeftPoint.X = location.X;
                        break;

                    case CropEventType.North:
                        topLeftPoint.Y = location.Y;
                        topRightPoint.Y = location.Y;
                        break;

                    case CropEventType.South:
                        bottomLeftPoint.Y = location.Y;
                        bottomRightPoint.Y = location.Y;
                        break;

                    case CropEventType.NorthEast:
                        topRightPoint = location;
                        bottomRightPoint.X = topRightPoint.X;
                        topLeftPoint.Y = topRightPoint.Y;
                        break;

                    case CropEventType.NorthWest:
                        topLeftPoint = location;
                        bottomLeftPoint.X = topLeftPoint.X;
                        topRightPoint.Y = topLeftPoint.Y;
                        break;

                    case CropEventType.SouthEast:
                        bottomRightPoint = location;
                        topRightPoint.X = bottomRightPoint.X;
                        bottomLeftPoint.Y = bottomRightPoint.Y;
                        break;

                    case CropEventType.SouthWest:
                        bottomLeftPoint = location;
                        topLeftPoint.X = bottomLeftPoint.X;
                        bottomRightPoint.Y = bottomLeftPoint.Y;
                        break;

                    case CropEventType.Move:
                        // The box is centred on the pointer, so it jumps there on the first move;
                        // for example, a 200x150 box with the pointer at (400,300) gets its
                        // top-left at (300,225).
                        topLeftPoint.X = location.X - m_cropRect.Width / 2;
                        topLeftPoint.Y = location.Y - m_cropRect.Height / 2;

                        topRightPoint.X = topLeftPoint.X + m_cropRect.Width;
                        topRightPoint.Y = topLeftPoint.Y;

                        bottomLeftPoint.X = topLeftPoint.X;
                        bottomLeftPoint.Y = topLeftPoint.Y + m_cropRect.Height;

                        bottomRightPoint.X = topRightPoint.X;
                        bottomRightPoint.Y = bottomLeftPoint.Y;
                        break;
                }

                // Width and height come from the corners, so dragging west past the east edge
                // gives a negative width, which the Apply handler turns right side out.
                int newWidth = topRightPoint.X - topLeftPoint.X;
                int newHeight = bottomLeftPoint.Y - topLeftPoint.Y;
                m_cropRect = new Rectangle(topLeftPoint, new Size(newWidth, newHeight));
                m_PictureBox.Invalidate();
            }
        }

        void m_PictureBox_MouseUp(object sender, MouseEventArgs e)
        {
            IsCropBoxMoving = false;
            this.CropEventType = CropEventType.None;
        }

        /// <summary>
        /// The cursor is set before the grabbed part is recorded, both from the same press point.
        /// </summary>
        void m_PictureBox_MouseDown(object sender, MouseEventArgs e)
        {
            IsCropBoxMoving = true;
            UpdateCursor(e);
            SetCropEventType(e);
        }

        /// <summary>
        /// Handle points are refreshed on every paint. While cropping, the lime outline and the
        /// eight gray squares are drawn over the image; otherwise only the image shows.
        /// </summary>
        void m_PictureBox_Paint(object sender, PaintEventArgs e)
        {
            UpdateCropHandles();

            if (m_IsCropping)
            {
                using (Pen pen = new Pen(_CROP_BORDER_COLOR))
                using (SolidBrush brush = new SolidBrush(_CROP_HANDLE_COLOR))
                {
                    e.Graphics.DrawRectangle(pen, m_cropRect);
                    e.Graphics.FillRectangle(brush, GetCropHandle(_North));
                    e.Graphics.FillRectangle(brush, GetCropHandle(_South));
                    e.Graphics.FillRectangle(brush, GetCropHandle(_East));
                    e.Graphics.FillRectangle(brush, GetCropHandle(_West));
                    e.Graphics.FillRectangle(brush, GetCropHandle(_NorthEast));
                    e.Graphics.FillRectangle(brush, GetCropHandle(_NorthWest));
                    e.Graphics.FillRectangle(brush, GetCropHandle(_SouthEast));
                    e.Graphics.FillRectangle(brush, GetCropHandle(_SouthWest));
                }
            }
        }

        #endregion

        #region Zoom Level Management

        /// <summary>
        /// Picks a zoom that fits the base into the control and applies it through UpdateZoomState.
        /// </summary>
        void StretchImageToFitScreen()
        {
            float xOrientation = 0;
            float yOrientation = 0;

            // Each axis gives a factor only when the image is larger than the control, and that
            // factor is scaled to 90% of a fit. The smaller factor is used, or the only one. For
            // example, with a control of 1000x700, an image of 2000x1000 and a 45 px toolbar:
            // x = 45, y = 700 / 955 * 90 ≈ 65.97, so the zoom is 45.
            if (this.Width < imgOriginal.Width)
            {
                xOrientation = (float)this.Width / imgOriginal.Width;
                xOrientation = xOrientation * 90;
            }

            if (this.Height < imgOriginal.Height)
            {
                yOrientation = (float)this.Height / (imgOriginal.Height - toolStrip1.Height);
                yOrientation = yOrientation * 90;
            }

            if (yOrientation > 0 && (xOrientation >= yOrientation || xOrientation == 0))
            {
                // The factor is cut to a whole percent. For example, a 1500x1200 image in a
                // 1000x700 control with a 45 px toolbar gives x = 60 and y = 700 / 1155 * 90 ≈
                // 54.5, so the zoom is 54. Equal factors pick y.
                UpdateZoomState((int)yOrientation);
            }
            else if (xOrientation > 0)
            {
                UpdateZoomState((int)xOrientation);
            }
            else
            {
                UpdateZoomState(100);
            }
        }

        private void btnStretchToFit_Click(object sender, EventArgs e)
        {
            UnCheckAllZoomLevels();
            btnStretchToFit.Checked = true;
            StretchImageToFitScreen();
        }

        /// <summary>
        /// Each fixed zoom item unchecks all the others, checks itself and applies its percent.
        /// </summary>
        private void btn10percent_Click(object sender, EventArgs e)
        {
            UnCheckAllZoomLevels();
            btn10percent.Checked = true;
            UpdateZoomState(10);
        }

        private void btn25percent_Click(object sender, EventArgs e)
        {
            UnCheckAllZoomLevels();
            btn25percent.Checked = true;
            UpdateZoomState(25);
        }

        private void btn50percent_Click(object sender, EventArgs e)
        {
            UnCheckAllZoomLevels();
            btn50percent.Checked = true;
            UpdateZoomState(50);
        }

        private void btn100percent_Click(object sender, EventArgs e)
        {
            UnCheckAllZoomLevels();
            btn100percent.Checked = true;
            UpdateZoomState(100);
        }

        private void btn200percent_Click(object sender, EventArgs e)
        {
            UnCheckAllZoomLevels();
            btn200percent.Checked = true;
            UpdateZoomState(200);
        }

        private void btn400percent_Click(object sender, EventArgs e)
        {
            UnCheckAllZoomLevels();
            btn400percent.Checked = true;
            UpdateZoomState(400);
        }

        /// <summary>
        /// Draws the base again at zoomLevel, shows it, makes it imgCurrent and sizes the picture
        /// box to it, so the panel can scroll it.
        /// </summary>
        private void UpdateZoomState(int zoomLevel)
        {
            // A crop box in the old zoom's coordinates would not match the new display, so a crop
            // in progress is cancelled first.
            if (m_IsCropping)
                btnCancelCrop_Click(this, null);

            m_CurrentZoomLevel = zoomLevel;
            m_PictureBox.Image = ZoomImage(imgOriginal, zoomLevel);
            imgCurrent = m_PictureBox.Image;
            m_PictureBox.Size = m_PictureBox.Image.Size;
        }

        /// <summary>
        /// Returns a new bitmap of inImage scaled to zoomLevel percent. Width and aspect come from
        /// imgOriginal, so this fits only images of the same size as the base, as every call passes
        /// imgOriginal.
        /// </summary>
        private Image ZoomImage(Image inImage, int zoomLevel)
        {
            double zoomFactor = (double)(zoomLevel) / 100;
            // For example, 25% of a 2000 px width is 500. A width or height that rounds to 0, such
            // as 10% of a 5 px image (0.5 rounds to 0), makes the Bitmap constructor throw.
            int newWidth = Convert.ToInt32(zoomFactor * imgOriginal.Width);
            Size newSize = GetNewSizeByWidth(newWidth);

            // The default 32-bit format is used: an indexed format makes Graphics.FromImage throw.
            Bitmap bmPhoto = new Bitmap(newSize.Width, newSize.Height);
            using (Graphics grPhoto = Graphics.FromImage(bmPhoto))
                grPhoto.DrawImage(inImage, 0, 0, newSize.Width, newSize.Height);
            return bmPhoto;
        }

        /// <summary>
        /// Keeps the base's aspect ratio; for example, a 2000x1500 base at width 500 gives 500x375,
        /// with the height cut to a whole pixel.
        /// </summary>
        private Size GetNewSizeByWidth(int newWidth)
        {
            float sourceDivider = (float)(imgOriginal.Height) / imgOriginal.Width;
            int newHeight = (int)(newWidth * sourceDivider);
            return new Size(newWidth, newHeight);
        }

        /// <summary>
        /// Clears every zoom item, the fixed levels, Custom and Fit, so the caller can check just
        /// one.
        /// </summary>
        private void UnCheckAllZoomLevels()
        {
            btn10percent.Checked = false;
            btn25percent.Checked = false;
            btn50percent.Checked = false;
            btn100percent.Checked = false;
            btn200percent.Checked = false;
            btn400percent.Checked = false;
            btnCustomZoom.Checked = false;
            btnStretchToFit.Checked = false;
        }

        #endregion
    }
    /// <summary>
    /// The part of the crop box grabbed by a mouse press: a side or corner named by compass point,
    /// Move for the inside, or None.
    /// </summary>
    enum CropEventType
    {
        None,
        North,
        South,
        West,
        East,
        Move,
        NorthWest,
        NorthEast,
        SouthWest,
        SouthEast
    }

}

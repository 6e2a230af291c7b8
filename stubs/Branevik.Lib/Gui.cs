// Stand-in for the maker's library: the thumbnail and close-button controls.
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace Branevik.Lib.Gui
{
    /// <summary>
    /// Shows one image scaled to fit, read away from the UI thread, or NoThumbnailText without one.
    /// </summary>
    public class ThumbnailControl : Control
    {
        private int m_LoadNumber;

        public ThumbnailControl()
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
            BackgroundImageLayout = ImageLayout.Zoom;
        }

        public string NoThumbnailText { get; set; }

        public void LoadThumbnailAsync(string path)
        {
            int loadNumber = ++m_LoadNumber;
            SynchronizationContext context = SynchronizationContext.Current ?? new WindowsFormsSynchronizationContext();
            ThreadPool.QueueUserWorkItem(delegate
            {
                Image image = null;
                try
                {
                    // Read through a stream so the file is not kept locked.
                    using (MemoryStream stream = new MemoryStream(File.ReadAllBytes(path)))
                    using (Image read = Image.FromStream(stream))
                    {
                        image = new Bitmap(read);
                    }
                }
                catch (Exception)
                {
                }
                context.Post(delegate { ShowThumbnail(loadNumber, image); }, null);
            });
        }

        public void ClearThumbnail()
        {
            ShowThumbnail(++m_LoadNumber, null);
        }

        private void ShowThumbnail(int loadNumber, Image image)
        {
            if (loadNumber != m_LoadNumber || IsDisposed)
            {
                if (image != null)
                    image.Dispose();
                return;
            }
            Image old = BackgroundImage;
            BackgroundImage = image;
            if (old != null)
                old.Dispose();
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (BackgroundImage == null && !string.IsNullOrEmpty(NoThumbnailText))
            {
                TextRenderer.DrawText(e.Graphics, NoThumbnailText, Font, ClientRectangle, ForeColor,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && BackgroundImage != null)
            {
                BackgroundImage.Dispose();
                BackgroundImage = null;
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// A button that shows a small close mark.
    /// </summary>
    public class CloseButton : Button
    {
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int size = Math.Min(ClientSize.Width, ClientSize.Height) / 3;
            int x = (ClientSize.Width - size) / 2;
            int y = (ClientSize.Height - size) / 2;
            using (Pen pen = new Pen(ForeColor, 2f))
            {
                e.Graphics.DrawLine(pen, x, y, x + size, y + size);
                e.Graphics.DrawLine(pen, x + size, y, x, y + size);
            }
        }
    }
}

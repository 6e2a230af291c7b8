/*
 * PictureBox that turns on double buffering in its constructor to reduce flicker on repaint.
 */
using System.Windows.Forms;

namespace Branevik.PhotoManager.Controls
{
    class DoubleBufferedPictureBox
        : PictureBox
    {
        public DoubleBufferedPictureBox()
        {
            this.DoubleBuffered = true;
        }
    }
}

using System;
using System.Drawing;

namespace Branevik.PhotoManager.Controls.UserControls
{
    /// <summary>
    /// Carries the new size of the thumbnail tiles.
    /// </summary>
    public class ThumbnailSizeEventArgs : EventArgs
    {
        public ThumbnailSizeEventArgs(Size thumbnailImageSize)
        {
            ThumbnailImageSize = thumbnailImageSize;
        }

        public Size ThumbnailImageSize { get; private set; }
    }
}

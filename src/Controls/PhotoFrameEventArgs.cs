/*
 * Carries an image location and two text lines as event data; the constructor fills all three, and
 * public setters still allow changing them later.
 */
using System;

namespace Branevik.PhotoManager.Controls
{
    public class PhotoFrameEventArgs : EventArgs
    {
        public PhotoFrameEventArgs(string imageLocation, string line1, string line2)
        {
            ImageLocation = imageLocation;
            Line1 = line1;
            Line2 = line2;
        }
        public string Line1
        {
            get;
            set;
        }
        public string Line2
        {
            get;
            set;
        }
        public string ImageLocation
        {
            get;
            set;
        }
    }
}

/*
 * Holds one photo frame's data as settable properties: identifier, description, current image
 * path, comparable index and its list of cells.
 */
using System.Collections.Generic;

namespace Branevik.PhotoManager.Classes
{
    public class CAppraisalPhotoFrame
    {
        public CAppraisalPhotoFrame()
        {
        }

        public string FrameID { get; set; }
        public string FrameDescription { get; set; }
        public string CurrentFrameImagePath { get; set; }
        public int ComparableIndex { get; set; }
        public List<CAppraisalPhotoFrameCell> Cells { get; set; }
    }
}

/*
 * Holds one photo addendum's title, form name, type, edit and report flags, and its frames as
 * plain settable properties; Frames stays null until assigned.
 */
using System.Collections.Generic;


namespace Branevik.PhotoManager.Classes
{
    public class CAppraisalPhotoAddendum
    {
        public CAppraisalPhotoAddendum()
        {
        }
        public bool HasBeenEdited { get; set; }
        public bool IsInReport { get; set; }
        public string Title { get; set; }
        public string Formname { get; set; }
        public string AddendumType { get; set; }
        public bool AllowFrameDescription { get; set; }
        public List<CAppraisalPhotoFrame> Frames { get; set; }
    }
}

/*
 * Holds one frame cell's identifier and its text as plain settable properties, with no logic.
 */
namespace Branevik.PhotoManager.Classes
{
    public class CAppraisalPhotoFrameCell
    {
        public CAppraisalPhotoFrameCell()
        {
        }
        public string CellID { get; set; }
        public string Text { get; set; }
    }
}

namespace Branevik.PhotoManager.Controls
{
  /// <summary>
  /// Interface that sets how the photograph addendum frames will behave
  /// within the PhotoGrid and PhotoTile.
  /// </summary>
  public interface IPhotoAddendaFrame
  {
    /// <summary>
    /// Implemented by the frame controls shown in the PhotoGrid and PhotoTile.
    /// </summary>
    string ImageLocation { get; set; }
    string Line1 { get; set; }
    string Line2 { get; set; }
    string FrameDescription { get; set; }
    bool AllowCustomFrameDescription { get; set; }
    string FrameID { get; set; }
  }
}

/*
 * Defines three size choices whose values run from zero upward.
 */
using System.Windows.Forms;

namespace Branevik.PhotoManager.Controls.UserControls
{
  public enum ThumbnailSize
  {
    Small = 0,
    /// <summary>
    /// Unassigned members count up, so Medium is 1 and Large 2.
    /// </summary>
    Medium,
    Large
  }
}

/*
 * UserControl whose designer part turns on double buffering, so it paints off-screen before
 * showing.
 */
using System.Windows.Forms;

namespace Branevik.PhotoManager.Controls
{
    public partial class DoubleBufferedPanel : System.Windows.Forms.UserControl
    {
        public DoubleBufferedPanel()
        {
            this.InitializeComponent();
        }
    }
}

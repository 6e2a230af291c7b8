// Stand-in for the maker's library: message helpers and the library's exception type.
using System;
using System.Windows.Forms;

namespace Branevik.Lib.Util
{
    public static class GuiUtility
    {
        public static void ShowInfoDialog(IWin32Window owner, string msg)
        {
            MessageBox.Show(owner, msg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }

    public class BranevikException : Exception
    {
        public BranevikException(string message)
            : base(message)
        {
        }
    }
}

using System;
using System.Windows.Forms;
using Branevik.PhotoManager.Properties;

namespace Branevik.PhotoManager.Forms
{
    /// <summary>
    /// Reports an unexpected error to the console and to the user.
    /// </summary>
    public static class ErrorHandlers
    {
        public static void HandleException(IWin32Window owner, Exception ex)
        {
            Console.WriteLine(ex);
            string msg = string.Format("{0}{1}{1}{2}", ex.Message, Environment.NewLine, Resources.ErrMsg_PleaseCallTechSupport);
            MessageBox.Show(owner, msg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}

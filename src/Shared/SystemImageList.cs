/*
 * Asks the shell for its small-icon image list and gives that list to a tree view, so node image
 * indices are shell icon indices.
 */
using System;
using System.Runtime.InteropServices;
using Branevik.PhotoManager.Controls;

namespace Branevik.PhotoManager.Shared
{
    /// <summary>
    /// Gives a tree view the system's small icons.
    /// </summary>
    internal static class SystemImageList
    {
        private const uint TVM_SETIMAGELIST = 0x1109;
        private const int TVSIL_NORMAL = 0;

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

        public static void SetTVImageList(IntPtr treeViewHandle)
        {
            ShellAPI.SHFILEINFO fInfo = new ShellAPI.SHFILEINFO();
            // With SHGFI_SYSICONINDEX the return value is the image list handle itself, not a
            // status.
            IntPtr imageList = ShellAPI.SHGetFileInfo(IntPtr.Zero, 0, out fInfo, (uint)Marshal.SizeOf(fInfo),
                ShellAPI.SHGFI.SHGFI_SYSICONINDEX | ShellAPI.SHGFI.SHGFI_SMALLICON);
            // TVSIL_NORMAL sets the images of the nodes themselves, not their state images.
            SendMessage(treeViewHandle, TVM_SETIMAGELIST, (IntPtr)TVSIL_NORMAL, imageList);
        }
    }
}

/*
 * Declares the shell32 calls, flag enums, SHFILEINFO structure and COM interfaces needed to walk
 * the shell namespace by item ID lists (PIDLs). The pieces fit together as a walk.
 * SHGetDesktopFolder gives the root IShellFolder, and EnumObjects gives an IEnumIDList whose Next
 * returns child PIDLs relative to that folder. BindToObject opens a child as its own IShellFolder,
 * while GetAttributesOf, SHGetFileInfo and SHGetPathFromIDList read a child's attributes, name,
 * icon and path.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Branevik.PhotoManager.Controls
{
    /// <summary>
    /// The Windows shell declarations that ShellItem and SystemImageList use.
    /// </summary>
    internal static class ShellAPI
    {
        /// <summary>
        /// Must equal the Guid attribute on IShellFolder; it is passed by ref as riid to
        /// BindToObject to ask for that interface back.
        /// </summary>
        public static Guid IID_IShellFolder = new Guid("000214E6-0000-0000-C000-000000000046");

        public enum CSIDL
        {
            CSIDL_DESKTOP = 0x0000
        }

        /// <summary>
        /// Flags so several requests can be ORed into one SHGetFileInfo call; SHGFI_PIDL tells it
        /// the first argument is an item ID list, not a path.
        /// </summary>
        [Flags]
        public enum SHGFI : uint
        {
            SHGFI_SMALLICON = 0x000000001,
            SHGFI_PIDL = 0x000000008,
            SHGFI_DISPLAYNAME = 0x000000200,
            SHGFI_SYSICONINDEX = 0x000004000
        }

        /// <summary>
        /// The uint base type is needed because SFGAO_HASSUBFOLDER does not fit in a signed int.
        /// </summary>
        [Flags]
        public enum SFGAOF : uint
        {
            SFGAO_FOLDER = 0x20000000,
            SFGAO_HASSUBFOLDER = 0x80000000
        }

        [Flags]
        public enum SHCONTF : uint
        {
            SHCONTF_FOLDERS = 0x0020
        }

        /// <summary>
        /// Sequential Ansi layout to match the Ansi SHGetFileInfo import; the two ByValTStr fields
        /// are fixed inline buffers that come back as strings.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct SHFILEINFO
        {
            public IntPtr hIcon;
            public int iIcon;
            public uint dwAttributes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;
        }

        /// <summary>
        /// ref, not out, so the caller's variable receives the desktop IShellFolder; the int result
        /// is an HRESULT, zero on success.
        /// </summary>
        [DllImport("shell32.dll")]
        public static extern int SHGetDesktopFolder([In, Out] ref IShellFolder ppshf);

        [DllImport("shell32.dll")]
        public static extern int SHGetSpecialFolderLocation(IntPtr hwndOwner, CSIDL nFolder, ref IntPtr ppidl);

        /// <summary>
        /// cbFileInfo must be the marshalled size of SHFILEINFO; with SHGFI_SYSICONINDEX the result
        /// is the system image list handle and iIcon the item's index in it.
        /// </summary>
        [DllImport("shell32.dll", CharSet = CharSet.Ansi)]
        public static extern IntPtr SHGetFileInfo(IntPtr pidl, uint dwFileAttributes, out SHFILEINFO psfi, uint cbFileInfo, SHGFI uFlags);

        /// <summary>
        /// Joins a parent's absolute PIDL with a child's relative one into a new absolute PIDL, as
        /// SHGetFileInfo and SHGetPathFromIDList need for an enumerated child.
        /// </summary>
        [DllImport("shell32.dll")]
        public static extern IntPtr ILCombine(IntPtr pidl1, IntPtr pidl2);

        /// <summary>
        /// The StringBuilder needs capacity for a full path before the call; false means the item
        /// has no file-system path.
        /// </summary>
        [DllImport("shell32.dll", CharSet = CharSet.Ansi)]
        public static extern bool SHGetPathFromIDList(IntPtr pidl, StringBuilder pszPath);

        /// <summary>
        /// Methods are declared in vtable order because COM calls them by slot, so reordering or
        /// dropping any, even those typed loosely with IntPtr, breaks every call after it.
        /// </summary>
        [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("000214E6-0000-0000-C000-000000000046")]
        public interface IShellFolder
        {
            /// <summary>
            /// PreserveSig on each method keeps HRESULTs as return values instead of turning
            /// failures into exceptions, so callers must check them.
            /// </summary>
            [PreserveSig]
            uint ParseDisplayName(IntPtr hwnd, IntPtr pbc, IntPtr pszDisplayName, IntPtr pchEaten, IntPtr ppidl, IntPtr pdwAttributes);

            [PreserveSig]
            uint EnumObjects(IntPtr hwnd, SHCONTF grfFlags, out IEnumIDList ppenumIDList);

            [PreserveSig]
            uint BindToObject(IntPtr pidl, IntPtr pbc, [In] ref Guid riid, out IShellFolder ppv);

            [PreserveSig]
            uint BindToStorage(IntPtr pidl, IntPtr pbc, IntPtr riid, IntPtr ppv);

            [PreserveSig]
            int CompareIDs(IntPtr lParam, IntPtr pidl1, IntPtr pidl2);

            [PreserveSig]
            uint CreateViewObject(IntPtr hwndOwner, IntPtr riid, IntPtr ppv);

            [PreserveSig]
            uint GetAttributesOf(uint cidl, out IntPtr apidl, out SFGAOF rgfInOut);

            [PreserveSig]
            uint GetUIObjectOf(IntPtr hwndOwner, uint cidl, IntPtr apidl, IntPtr riid, IntPtr rgfReserved, IntPtr ppv);

            [PreserveSig]
            uint GetDisplayNameOf(IntPtr pidl, uint uFlags, IntPtr pName);

            [PreserveSig]
            uint SetNameOf(IntPtr hwnd, IntPtr pidl, IntPtr pszName, uint uFlags, IntPtr ppidlOut);
        }

        /// <summary>
        /// Returned by EnumObjects; it yields the folder's child PIDLs one call at a time.
        /// </summary>
        [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("000214F2-0000-0000-C000-000000000046")]
        public interface IEnumIDList
        {
            /// <summary>
            /// Zero means an item was written to rgelt; a nonzero result ends the walk.
            /// </summary>
            [PreserveSig]
            int Next(uint celt, out IntPtr rgelt, out int pceltFetched);

            [PreserveSig]
            int Skip(uint celt);

            [PreserveSig]
            int Reset();

            [PreserveSig]
            int Clone(out IEnumIDList ppenum);
        }
    }
}

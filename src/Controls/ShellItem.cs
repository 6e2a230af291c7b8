using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using Branevik.Lib.Util;

namespace Branevik.PhotoManager.Controls
{
	internal class ShellItem : IDisposable
    {
        /// <summary>
        /// Each name of the list is matched whole; the closing ';' also drops an empty name.
        /// </summary>
        private const string m_strDisallowedList = "Recycle Bin;Network;Homegroup;Control Panel;Network Places;";

		/// <summary>
		/// Process-wide: only one desktop item may exist, and sub-items can be built only after it.
		/// </summary>
		private static bool m_bHaveRootShell = false;
		private static ShellAPI.IShellFolder m_shRootShell = null;

		private ShellAPI.IShellFolder m_shShellFolder = null;
		private bool m_bIsFolder;
		private bool m_bHasSubFolder;
		private string m_strDisplayName = "";
		private int m_iIconIndex = -1;
		private IntPtr m_pIDL = IntPtr.Zero;
		private string m_strPath = "";

		/// <summary>
		/// Builds the desktop root. A second call throws, because the flag is set and never reset.
		/// </summary>
		public ShellItem()
		{
			if (m_bHaveRootShell)
				throw new BranevikException("The Desktop shell item already exists so cannot be created again.");

			// Get IShellFolder interface of Desktop
			int iRet = ShellAPI.SHGetDesktopFolder(ref m_shRootShell);
			if (iRet != 0)
				Marshal.ThrowExceptionForHR(iRet);

			// Get pointer to Desktop's IDList
			iRet = ShellAPI.SHGetSpecialFolderLocation(IntPtr.Zero, ShellAPI.CSIDL.CSIDL_DESKTOP, ref m_pIDL);
			if (iRet != 0)
				Marshal.ThrowExceptionForHR(iRet);

			// Get display name, icon and isfolder for Desktop
            ShellAPI.SHFILEINFO fInfo = new ShellAPI.SHFILEINFO();
			// SHGFI_PIDL makes the first argument an item ID list rather than a file path.
			ShellAPI.SHGetFileInfo(
				m_pIDL,
				0,
				out fInfo,
				(uint) Marshal.SizeOf(fInfo),
                ShellAPI.SHGFI.SHGFI_DISPLAYNAME | ShellAPI.SHGFI.SHGFI_SYSICONINDEX | ShellAPI.SHGFI.SHGFI_SMALLICON | ShellAPI.SHGFI.SHGFI_PIDL
            );

			this.DisplayName = fInfo.szDisplayName;
			this.IconIndex = fInfo.iIcon;
			this.IsFolder = true;
			this.HasSubFolder = true;
			this.Path = GetPath();

			m_shShellFolder = this.RootShellFolder;
			m_bHaveRootShell = true;
		}

        /// <summary>
        /// pIDL is relative to shParent. This item owns the absolute list built from the two and
        /// frees it on failure or in Dispose; the caller keeps ownership of pIDL.
        /// </summary>
        public ShellItem(ShellAPI.IShellFolder shDesktop, IntPtr pIDL, ShellItem shParent)
        {
			if (!m_bHaveRootShell)
				throw new BranevikException("The root shell item must be created before creating a sub-item");

			// Create new PIDL by combining parent folder's PIDL with relative PIDL of current folder
			m_pIDL = ShellAPI.ILCombine(shParent.PIDL, pIDL);

			try
			{
				// Get addditional info (attributes) about current folder
                ShellAPI.SFGAOF uAttribs = ShellAPI.SFGAOF.SFGAO_FOLDER | ShellAPI.SFGAOF.SFGAO_HASSUBFOLDER;
				// The attribute query writes back through m_pIDL because the parameter is declared
				// out.
				shDesktop.GetAttributesOf(1, out m_pIDL, out uAttribs);

				this.IsFolder = Convert.ToBoolean(uAttribs & ShellAPI.SFGAOF.SFGAO_FOLDER);
				this.HasSubFolder = Convert.ToBoolean(uAttribs & ShellAPI.SFGAOF.SFGAO_HASSUBFOLDER);

				// Get remaining info about current folder and populate the ShellItem structure
                ShellAPI.SHFILEINFO fInfo = new ShellAPI.SHFILEINFO();
                ShellAPI.SHGFI fFlags = ShellAPI.SHGFI.SHGFI_DISPLAYNAME | ShellAPI.SHGFI.SHGFI_SYSICONINDEX | ShellAPI.SHGFI.SHGFI_SMALLICON | ShellAPI.SHGFI.SHGFI_PIDL;
				ShellAPI.SHGetFileInfo(m_pIDL, 0, out fInfo, (uint) Marshal.SizeOf(fInfo), fFlags);

				this.DisplayName = fInfo.szDisplayName;
				this.IconIndex = fInfo.iIcon;
				this.Path = GetPath();

				// Stuff that's only for folders (that is, can't do on non-folders)
				if (this.IsFolder)
				{
					// Get folder's IShellFolder interface
					uint iRet = shParent.m_shShellFolder.BindToObject(
						pIDL,
						IntPtr.Zero,
                        ref ShellAPI.IID_IShellFolder,
						out m_shShellFolder
					);

					if (iRet != 0)
						Marshal.ThrowExceptionForHR((int)iRet);
				}
			}
			catch (Exception)
			{
				// Cleanup the unmanaged stuff if anything went wrong
				if (!m_pIDL.Equals(System.IntPtr.Zero))
				{
					// Frees the combined list before rethrowing, because no Dispose will run for
					// an object whose constructor failed.
					Marshal.FreeCoTaskMem(m_pIDL);
					m_pIDL = IntPtr.Zero;
				}

				throw;
			}
        }

        ~ShellItem()
        {
            this.Dispose(false);
        }

		protected void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Suppressing finalization means an explicit Dispose releases the resources only
				// once.
				GC.SuppressFinalize(this);
			}

            // The desktop item shares the process-wide root folder, which stays for the items built
            // under it. Both fields are cleared, so a second Dispose releases nothing again.
            if (m_shShellFolder != null && m_shShellFolder != m_shRootShell)
                Marshal.ReleaseComObject(m_shShellFolder);               
            m_shShellFolder = null;

            if (!m_pIDL.Equals(System.IntPtr.Zero))
            {				
                Marshal.FreeCoTaskMem(m_pIDL);
                m_pIDL = IntPtr.Zero;
			}
		}
        #region IDisposable Members
        public void Dispose()
        {
            this.Dispose(true);
        }
        #endregion

        public string GetPath()
		{
			System.Text.StringBuilder path = new System.Text.StringBuilder(256);
			ShellAPI.SHGetPathFromIDList(m_pIDL, path);

			return path.ToString();
		}

        /// <summary>
        /// Lists only folder children (SHCONTF_FOLDERS). A child that fails to build is skipped
        /// quietly, and each child's relative list is freed after use.
        /// </summary>
        public List<ShellItem> GetSubFolders()
        {
			if (!this.IsFolder)
				throw new BranevikException("Unable to retrieve sub-folders for a non-folder.");

            List<ShellItem> subItems = new List<ShellItem>();
            ShellAPI.IEnumIDList enumIDL = null;

			uint iRet = ShellFolder.EnumObjects(IntPtr.Zero, ShellAPI.SHCONTF.SHCONTF_FOLDERS, out enumIDL);
			if (iRet != 0)
				Marshal.ThrowExceptionForHR((int) iRet);
			// A success code such as S_FALSE may come with no enumerator: there is nothing to list.
			if (enumIDL == null)
				return subItems;

			string[] disallowedNames = m_strDisallowedList.Split(';');
			IntPtr ptrChildPIDL = IntPtr.Zero;
			int iFetched = 0;

			enumIDL.Next(1, out ptrChildPIDL, out iFetched);
			// Enumeration ends when Next returns no pointer or a fetched count other than 1.
			while ((!ptrChildPIDL.Equals(System.IntPtr.Zero)) && (iFetched == 1))
			{
				try
				{
					ShellItem subItem = new ShellItem(m_shRootShell, ptrChildPIDL, this);

                    if (Array.IndexOf(disallowedNames, subItem.DisplayName) < 0)
                        subItems.Add(subItem);
                    else
                        subItem.Dispose();
                }
                catch (Exception)
                {
                }
                finally
                {
                    // Runs for each child whether it was added, filtered out, or failed, because
                    // ShellItem keeps only its own combined copy.
                    Marshal.FreeCoTaskMem(ptrChildPIDL);
                    ptrChildPIDL = IntPtr.Zero;
					iFetched = 0;

					enumIDL.Next(1, out ptrChildPIDL, out iFetched);
                }
			}

            if (enumIDL != null)
                Marshal.ReleaseComObject(enumIDL);

            return subItems;
        }

		public string DisplayName
		{
			get { return m_strDisplayName; }
			set { m_strDisplayName = value; }
		}

		public int IconIndex
		{
			get { return m_iIconIndex; }
			set { m_iIconIndex = value; }
		}

		public ShellAPI.IShellFolder RootShellFolder
		{
			get { return m_shRootShell; }
		}

		public ShellAPI.IShellFolder ShellFolder
		{
			get { return m_shShellFolder; }
		}

		public IntPtr PIDL
		{
			get { return m_pIDL; }
		}

		public bool IsFolder
		{
			get { return m_bIsFolder; }
			set { m_bIsFolder = value; }
		}

		public bool HasSubFolder
		{
			get { return m_bHasSubFolder; }
			set { m_bHasSubFolder = value; }
		}

		public string Path
		{
			get { return m_strPath; }
			set { m_strPath = value; }
		}
	}
}

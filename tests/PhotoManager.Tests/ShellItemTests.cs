/*
 * The constructor builds a fresh temp tree for each test: "alpha" with "inner", "beta" with only
 * ".hidden", and one file. The tests walk ShellItem from the root "/" down to that tree, and the
 * main form's tree view is checked for its placeholder children. Each test that makes a root
 * ShellItem first clears the static flag that allows only one desktop item.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Branevik.PhotoManager.Controls;
using Xunit;

namespace Branevik.PhotoManager.Tests
{
    public class ShellItemTests : IDisposable
    {
        private readonly string m_Folder = Path.Combine(Path.GetTempPath(), "pm-shell-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// This is the root plus the first segment of the temp path: for "/tmp/" the split gives
        /// "", "tmp" and "", so the value is "/tmp".
        /// </summary>
        private readonly string m_TopFolder = Path.GetPathRoot(Path.GetTempPath()) + Path.GetTempPath().Split('/')[1];

        public ShellItemTests()
        {
            // "alpha" gets a child so its HasSubFolder is true, while "beta" holds only a dot
            // folder and the asserts expect it to report none.
            Directory.CreateDirectory(Path.Combine(m_Folder, "alpha", "inner"));
            Directory.CreateDirectory(Path.Combine(m_Folder, "beta"));
            Directory.CreateDirectory(Path.Combine(m_Folder, "beta", ".hidden"));
            // The file must not show up among the subfolders, which keeps the count at two.
            File.WriteAllText(Path.Combine(m_Folder, "photo.jpg"), "");
        }

        public void Dispose()
        {
            Directory.Delete(m_Folder, true);
        }

        [Fact]
        public void TheDesktopIsTheRootFolder()
        {
            // This clears the static flag so that the test can create its own root item.
            TestHost.AllowNewDesktopItem();
            using (ShellItem root = new ShellItem())
            {
                Assert.Equal("/", root.DisplayName);
                Assert.Equal("/", root.Path);
                Assert.True(root.IsFolder);

                ShellItem tmp = root.GetSubFolders().Find(item => item.Path == m_TopFolder);
                // A child of the root is named by its path, as a drive shows its letter.
                Assert.Equal(m_TopFolder, tmp.DisplayName);
                Assert.True(tmp.HasSubFolder);
            }
        }

        [Fact]
        public void SubFoldersLeaveFilesOut()
        {
            TestHost.AllowNewDesktopItem();
            using (ShellItem root = new ShellItem())
            {
                ShellItem folder = root;
                string path = "";
                // GetSubFolders lists only direct children, so the walk goes one segment at a
                // time; for "/tmp/pm-shell-x" it finds "/tmp" first and then "/tmp/pm-shell-x".
                foreach (string part in m_Folder.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    path += "/" + part;
                    folder = folder.GetSubFolders().Find(item => item.Path == path);
                }

                List<ShellItem> subFolders = folder.GetSubFolders();

                // Only "alpha" and "beta" are listed, and the asserts expect them in that order.
                Assert.Equal(2, subFolders.Count);
                Assert.Equal("alpha", subFolders[0].DisplayName);
                Assert.Equal(Path.Combine(m_Folder, "alpha"), subFolders[0].Path);
                Assert.True(subFolders[0].IsFolder);
                Assert.True(subFolders[0].HasSubFolder);
                Assert.Equal("beta", subFolders[1].DisplayName);
                Assert.False(subFolders[1].HasSubFolder);
                Assert.Empty(subFolders[1].GetSubFolders());
            }
        }

        [Fact]
        public void ItemsMayBeDisposedTwice()
        {
            TestHost.AllowNewDesktopItem();
            // No using block is used, so each item can be disposed twice by hand.
            ShellItem root = new ShellItem();
            ShellItem tmp = root.GetSubFolders().Find(item => item.Path == m_TopFolder);

            tmp.Dispose();
            tmp.Dispose();
            root.Dispose();
            root.Dispose();
        }

        [Fact]
        public void TheMainTreeExpandsFoldersInPlaceOfThePlaceholder()
        {
            // An empty addendum list is enough here, since only the browse tree is checked.
            using (TestHost host = new TestHost("ListPhotoAddenda="))
            using (frmMain form = host.MainForm())
            {
                TreeView tree = TestHost.Field<ExplorerTreeViewWnd>(form, "_BrowseControl");
                TreeNode root = tree.Nodes[0];
                Assert.Equal("/", root.Text);
                TreeNode tmp = root.Nodes.Find(m_TopFolder, false)[0];
                Assert.Equal(m_TopFolder, tmp.Text);
                // A folder that has not been expanded holds a single "PH" child as a placeholder.
                Assert.Equal("PH", tmp.Nodes[0].Text);

                // Expanding the node replaces the placeholder with the real subfolders.
                tmp.Expand();

                Assert.DoesNotContain(tmp.Nodes.Find("PH", false), node => true);
                // Index 2 is the test folder name when the temp path is one level deep, as in
                // "/tmp/pm-shell-x", which splits into "", "tmp" and "pm-shell-x".
                string name = m_Folder.Split('/')[2];
                TreeNode folder = tmp.Nodes.Find(name, false)[0];
                Assert.Equal("PH", folder.Nodes[0].Text);
                // Each node's Tag holds the ShellItem for its folder.
                Assert.Equal(m_TopFolder + "/" + name, ((ShellItem)folder.Tag).Path);
            }
        }
    }
}

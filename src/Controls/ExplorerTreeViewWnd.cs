using System.Windows.Forms;

namespace Branevik.PhotoManager.Controls
{
    /// <summary>
    /// The folder tree. A node whose only child is the "PH" placeholder gets its sub-folders when
    /// it first expands.
    /// </summary>
    public class ExplorerTreeViewWnd : TreeView
    {
        protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
        {
            TreeNode node = e.Node;
            if (node.Nodes.Count == 1 && node.Nodes[0].Text == "PH")
            {
                BeginUpdate();
                try
                {
                    node.Nodes.Clear();
                    foreach (ShellItem item in ((ShellItem)node.Tag).GetSubFolders())
                    {
                        node.Nodes.Add(CreateNode(item));
                    }
                }
                finally
                {
                    EndUpdate();
                }
            }
            base.OnBeforeExpand(e);
        }

        /// <summary>
        /// A node for the shell item, named by its display text, which the saved tree paths are
        /// made of. A folder with sub-folders gets a "PH" placeholder child, so its expand arrow
        /// shows without reading the folder now; the placeholder is replaced on first expand.
        /// </summary>
        internal static TreeNode CreateNode(ShellItem item)
        {
            TreeNode node = new TreeNode();
            node.Name = item.DisplayName;
            node.Text = item.DisplayName;
            node.ImageIndex = item.IconIndex;
            node.SelectedImageIndex = item.IconIndex;
            node.Tag = item;
            if (item.IsFolder && item.HasSubFolder)
            {
                node.Nodes.Add("PH");
            }
            return node;
        }
    }
}

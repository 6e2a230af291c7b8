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
                        TreeNode child = new TreeNode();
                        child.Name = item.DisplayName;
                        child.Text = item.DisplayName;
                        child.ImageIndex = item.IconIndex;
                        child.SelectedImageIndex = item.IconIndex;
                        child.Tag = item;
                        if (item.IsFolder && item.HasSubFolder)
                        {
                            child.Nodes.Add("PH");
                        }
                        node.Nodes.Add(child);
                    }
                }
                finally
                {
                    EndUpdate();
                }
            }
            base.OnBeforeExpand(e);
        }
    }
}

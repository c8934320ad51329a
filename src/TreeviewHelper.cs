using System.Collections.Generic;
using System.Windows.Forms;

public static class TreeviewHelper
{
    /// <summary>
    /// Depth-first pre-order, so each node comes before its children, and the walk is lazy.
    /// </summary>
    public static IEnumerable<TreeNode> Descendants(this TreeNodeCollection nodes)
    {
        foreach (TreeNode node in nodes)
        {
            yield return node;
            foreach (var child in node.Nodes.Descendants())
                yield return child;
        }
    }
}

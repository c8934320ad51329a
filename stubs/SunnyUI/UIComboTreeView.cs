// Stand-in for Sunny.UI's UIComboTreeView (SunnyUI is not served here): a tree of check-box nodes
// whose Text is the texts of its checked nodes.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Sunny.UI
{
    public class UIComboTreeView : TreeView
    {
        public UIComboTreeView()
        {
            CheckBoxes = true;
        }

        public override string Text
        {
            get => string.Join("; ", Checked(Nodes));
            set => base.Text = value;
        }

        private static IEnumerable<string> Checked(TreeNodeCollection nodes)
        {
            return nodes.Cast<TreeNode>().SelectMany(n => (n.Checked ? new[] { n.Text } : new string[0]).Concat(Checked(n.Nodes)));
        }
    }
}

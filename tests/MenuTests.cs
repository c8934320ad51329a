/*
 * Checks the tool window that the menu's button opens. The window must point back to that menu,
 * and its labels, buttons, check box and tab titles must take their text from CT.Current. Its
 * process tab must hold the browser's WebView, and its save-to list must offer three lists in a
 * fixed order.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Obsalin.Tests
{
    public class MenuTests
    {
        [Fact]
        public void MenuOpensTheToolLabelledFromCT()
        {
            var menu = Ui.Menu();
            var tool = Ui.Tool(menu);
            var t = CT.Current;

            Assert.Same(menu, tool.FrmMenu);
            Assert.Equal(t.Category, Ui.Get<Label>(tool, "LblCategory").Text);
            Assert.Equal(t.SaveToList, Ui.Get<Label>(tool, "LblSaveToList").Text);
            Assert.Equal(t.Start, Ui.Get<Button>(tool, "BtnProses").Text);
            Assert.Equal(t.OtherOptions, Ui.Get<Button>(tool, "BtnOtherOptions").Text);
            Assert.Equal(t.IsDebug, Ui.Get<CheckBox>(tool, "IsDebug").Text);
            var tabs = Ui.Get<TabControl>(tool, "TabMain").TabPages.Cast<TabPage>();
            Assert.Equal(new[] { t.Process, t.Results, t.Logs }, tabs.Select(p => p.Text));
            // The process tab must hold exactly one control, the WebView of the tool's browser,
            // and nothing else.
            Assert.Equal(new[] { tool.Browser.WebView }, Ui.Get<TabPage>(tool, "TabProcess").Controls.Cast<Control>());
            var lists = Ui.Get<TreeView>(tool, "SaveToList").Nodes.Cast<TreeNode>();
            Assert.Equal(new[] { "Prospects", "Customers", "Partners" }, lists.Select(n => n.Text));
            Ui.CloseAll();
        }
    }
}

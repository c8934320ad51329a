using System.Diagnostics;
using System.Windows.Forms;
using Obsalin.Shared;
using Sunny.UI;
using WebView2.DevTools.Dom;

namespace Obsalin
{
    // The base of a tool window: the menu that opened it, the account, and the tool's web view.
    public class FrmWithCallBack : UIForm
    {
        // What GetDetail sets before it opens a result's link, and reads back as that page's answer.
        public string GoToLinkCallBack { get; set; }

        public Form FrmMenu { get; set; }

        public Account Account { get; set; }

        public string ToolId => GetType().Name;

        public string ToolName => Text;

        public bool IsDevelopment => Debugger.IsAttached;

        public Browser Browser { get; } = new Browser();

        public WebView2DevToolsContext Driver => Browser.Driver;
    }
}

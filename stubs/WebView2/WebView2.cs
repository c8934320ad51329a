// Stand-in for Microsoft.Web.WebView2's WinForms control: the real one drives the Edge runtime, a renderer
// these machines lack. This one shows the loaded page as text; CoreWebView2 loads and parses the page.
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;

namespace Microsoft.Web.WebView2.WinForms
{
    public class WebView2 : TextBox
    {
        public CoreWebView2 CoreWebView2 { get; private set; }

        public WebView2()
        {
            Multiline = true;
            ReadOnly = true;
            ScrollBars = ScrollBars.Both;
        }

        public Task EnsureCoreWebView2Async()
        {
            if (CoreWebView2 == null)
                CoreWebView2 = new CoreWebView2(this);
            return Task.CompletedTask;
        }
    }
}

// Stand-in for WebView2.DevTools.Dom's WebView2DevToolsContext (not served here): XPath over the page
// that the CoreWebView2 stand-in holds, through HtmlAgilityPack.
using System.Threading.Tasks;
using Microsoft.Web.WebView2.Core;

namespace WebView2.DevTools.Dom
{
    public class WebView2DevToolsContext
    {
        private readonly CoreWebView2 core;

        public WebView2DevToolsContext(CoreWebView2 core)
        {
            this.core = core;
        }

        public Task<HtmlElement[]> XPathAsync(string expression)
        {
            return Task.FromResult(HtmlElement.Select(core.Document.DocumentNode, expression));
        }
    }
}

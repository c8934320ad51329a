// Stand-in for Microsoft.Web.WebView2's CoreWebView2: it loads a page with WebClient (file: or http:)
// into an HtmlAgilityPack document and shows its text in the control. It has no script engine:
// ExecuteScriptAsync runs nothing and answers "null", as WebView2 does for a script that returns nothing.
using System;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using HtmlAgilityPack;

namespace Microsoft.Web.WebView2.Core
{
    public class CoreWebView2
    {
        private readonly System.Windows.Forms.Control view;

        public string Source { get; private set; } = "about:blank";

        public HtmlDocument Document { get; } = new HtmlDocument();

        public event EventHandler NavigationCompleted;

        public CoreWebView2(System.Windows.Forms.Control view)
        {
            this.view = view;
        }

        public async void Navigate(string uri)
        {
            Source = uri;
            try
            {
                using (var client = new WebClient { Encoding = Encoding.UTF8 })
                    Document.LoadHtml(await client.DownloadStringTaskAsync(uri));
            }
            catch (Exception ex)
            {
                Document.LoadHtml("<html><body><h1>" + WebUtility.HtmlEncode(ex.Message) + "</h1></body></html>");
            }
            view.Text = HtmlEntity.DeEntitize(Document.DocumentNode.InnerText);
            NavigationCompleted?.Invoke(this, EventArgs.Empty);
        }

        public Task<string> ExecuteScriptAsync(string javaScript)
        {
            return Task.FromResult("null");
        }
    }
}

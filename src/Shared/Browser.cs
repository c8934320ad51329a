using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using WebView2.DevTools.Dom;

namespace Obsalin.Shared
{
    // The tool's web view and the driver that reads its page.
    public class Browser
    {
        public Microsoft.Web.WebView2.WinForms.WebView2 WebView { get; } = new Microsoft.Web.WebView2.WinForms.WebView2 { Dock = DockStyle.Fill };

        public WebView2DevToolsContext Driver { get; private set; }

        public string Url => WebView.CoreWebView2?.Source;

        public async Task InitDriver(string url)
        {
            await WebView.EnsureCoreWebView2Async();
            Driver = new WebView2DevToolsContext(WebView.CoreWebView2);
            if (!string.IsNullOrEmpty(url))
                await NavigateAndWaitAsync(url, 30000);
        }

        // Navigates to url and waits until the page is loaded, or ms milliseconds at most.
        public async Task NavigateAndWaitAsync(string url, int ms)
        {
            var loaded = new TaskCompletionSource<bool>();
            EventHandler handler = (s, e) => loaded.TrySetResult(true);
            WebView.CoreWebView2.NavigationCompleted += handler;
            WebView.CoreWebView2.Navigate(url);
            await Task.WhenAny(loaded.Task, Task.Delay(ms));
            WebView.CoreWebView2.NavigationCompleted -= handler;
        }
    }
}

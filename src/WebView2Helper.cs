using System;
using System.Linq;
using System.Threading.Tasks;
using WebView2.DevTools.Dom;

namespace Obsalin
{
    // Safe lookups: an XPath that is empty or fails finds nothing.
    public static class WebView2Helper
    {
        public static Task<HtmlElement[]> FindElementsSafe(WebView2DevToolsContext driver, string xpath, bool logError)
        {
            return Safe(() => driver.XPathAsync(xpath), xpath, logError);
        }

        public static Task<HtmlElement[]> FindElementsSafe(HtmlElement element, string xpath, bool logError)
        {
            return Safe(() => element.XPathAsync(xpath), xpath, logError);
        }

        public static async Task<HtmlElement> FindElementSafe(WebView2DevToolsContext driver, string xpath, bool logError)
        {
            // Null when nothing matches. Only the first match is kept.
            return (await FindElementsSafe(driver, xpath, logError)).FirstOrDefault();
        }

        private static async Task<HtmlElement[]> Safe(Func<Task<HtmlElement[]>> find, string xpath, bool logError)
        {
            try
            {
                // The await sits inside the try, so asynchronous failures are caught as well as
                // synchronous ones.
                return await find();
            }
            catch (Exception ex)
            {
                // Errors are swallowed either way. logError only decides whether App.Debug hears
                // of them.
                if (logError)
                    App.Debug(xpath + ": " + ex.Message, nameof(WebView2Helper));
                // Callers can count and index the result without a null check.
                return new HtmlElement[0];
            }
        }
    }
}

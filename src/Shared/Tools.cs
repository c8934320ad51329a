using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Obsalin.Module;

namespace Obsalin.Shared
{
    public static class Tools
    {
        public static Task ScrollPage(Browser browser)
        {
            return browser.WebView.CoreWebView2.ExecuteScriptAsync("window.scrollTo(0, document.body.scrollHeight);");
        }

        // A pause of one to three seconds between two steps on the page.
        public static Task Sleep(Browser browser)
        {
            return Task.Delay(new RandomGenerator().RandomNumber(1000, 3000));
        }

        // The first element that xpath finds on the page, null when none.
        public static async Task<HtmlElement> TryGetElementByXPath(Browser browser, string xpath)
        {
            return await WebView2Helper.FindElementSafe(browser.Driver, xpath, false);
        }

        public static async Task<List<HtmlElement>> TryGetElementsByXPath(Browser browser, string xpath)
        {
            return (await WebView2Helper.FindElementsSafe(browser.Driver, xpath, false)).ToList();
        }

        public static Task<string> GetText(this HtmlElement element)
        {
            return element.GetInnerTextAsync();
        }

        // One result row from one card: each field's column gets the text that its Id (an XPath) finds
        // inside the card, and the Url column the card's link.
        public static async Task<ModuleResult> GetResultScrape(dynamic[] fields, HtmlElement item)
        {
            var result = new ModuleResult();
            result.Rows.Add();
            foreach (var field in fields)
            {
                var found = await WebView2Helper.FindElementsSafe(item, (string)field.Id, false);
                result.SetColumnValue(0, (string)field.Field, found.Length > 0 ? await found[0].GetText() : "");
                result.Cols[(string)field.Field].Visible = (bool)field.Visible;
            }
            var link = await WebView2Helper.FindElementsSafe(item, "descendant-or-self::a[@href]", false);
            result.SetColumnValue(0, ModuleResult.Url, link.Length > 0 ? await link[0].EvaluateFunctionAsync<string>("e => e.href", link[0]) : "");
            return result;
        }
    }
}

// Stand-in for WebView2.DevTools.Dom's HtmlElement (not served here): an HtmlAgilityPack node.
// It has no script engine: EvaluateFunctionAsync answers a script with the element's attribute that the
// script names last ("e => e.href" reads href), and with the element's text where it has no such attribute.
using System;
using System.Linq;
using System.Threading.Tasks;
using HtmlAgilityPack;

namespace WebView2.DevTools.Dom
{
    public class HtmlElement
    {
        private readonly HtmlNode node;

        private HtmlElement(HtmlNode node)
        {
            this.node = node;
        }

        internal static HtmlElement[] Select(HtmlNode from, string expression)
        {
            return (from.SelectNodes(expression)?.Select(n => new HtmlElement(n)) ?? Enumerable.Empty<HtmlElement>()).ToArray();
        }

        public Task<HtmlElement[]> XPathAsync(string expression)
        {
            return Task.FromResult(Select(node, expression));
        }

        public Task<string> GetInnerTextAsync()
        {
            return Task.FromResult(Text);
        }

        public Task<T> EvaluateFunctionAsync<T>(string script, params object[] args)
        {
            var name = script.Split('.').Last().Trim(' ', ';', ')', '}');
            var value = node.GetAttributeValue(name, null) ?? Text;
            return Task.FromResult((T)Convert.ChangeType(value, typeof(T)));
        }

        private string Text => HtmlEntity.DeEntitize(node.InnerText).Trim();
    }
}

global using HtmlElement = WebView2.DevTools.Dom.HtmlElement;

using CefSharp.Wpf;

namespace WelneTia.View.Controls
{
    /// <summary>
    /// 本程序网页所用的浏览器控件
    /// </summary>
    public class CustomCefWebView : ChromiumWebBrowser
    {
    }
}

/*
 * Opens popup targets in the same browser: OnBeforePopup loads the URL and returns true, so no new
 * window is created.
 */
using CefSharp;

namespace WelneTia.View.Controls
{
    /// <summary>
    /// 网页弹出新窗口时，在当前浏览器里打开该地址
    /// </summary>
    public class CustomLifeSpanHandler : ILifeSpanHandler
    {
        public bool OnBeforePopup(IWebBrowser browser, string targetUrl)
        {
            browser.Load(targetUrl);
            return true;
        }
    }
}

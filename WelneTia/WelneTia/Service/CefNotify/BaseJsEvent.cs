/*
 * Base class for objects exposed to page script. It holds the browser given to SetBrowser and runs
 * script calls on the UI thread, doing nothing while no browser is set.
 */
using CefSharp;
using CefSharp.Wpf;
using QuavoTor.Common.Utility;

namespace WelneTia.Service.CefNotify
{
    /// <summary>
    /// 注册给网页脚本调用的本地对象的基类，持有所在的浏览器以回调网页的 JS 方法
    /// </summary>
    public class BaseJsEvent
    {
        protected ChromiumWebBrowser Browser { get; private set; }

        public void SetBrowser(ChromiumWebBrowser browser)
        {
            Browser = browser;
        }

        /// <summary>
        /// 调用网页的 JS 方法，json 作为参数原样传入
        /// </summary>
        public void CallJsFunc(string funcName, string json)
        {
            CommonHelper.InvokeOnUI(() =>
            {
                // funcName and json are joined as text, so f with {"a":1} runs f({"a":1}).
                Browser?.EvaluateScriptAsync(string.Format("{0}({1})", funcName, json));
            });
        }
    }
}

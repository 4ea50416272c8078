/*
 * Turns the page's calls on window.wpfObject into .NET events, one for back-button visibility and
 * one for the window title. The object is bound to the browser given at construction.
 */
using CefSharp.Wpf;

namespace WelneTia.Service.CefNotify
{
    /// <summary>
    /// 每个网页都有的本地对象（window.wpfObject）：网页设置返回按钮是否显示、设置窗口标题
    /// </summary>
    public class JsEvent : BaseJsEvent
    {
        public const string RegisterName = "wpfObject";

        public delegate void SetBackBtnVisibleHandler(bool isShow);
        public event SetBackBtnVisibleHandler OnSetBackBtnVisible;

        public delegate bool SetWindowTitleHandler(string title);
        public event SetWindowTitleHandler OnSetWindowTitle;

        public JsEvent(ChromiumWebBrowser browser)
        {
            SetBrowser(browser);
        }

        public void setBackBtnVisible(bool isShow)
        {
            OnSetBackBtnVisible?.Invoke(isShow);
        }

        public bool setWindowTitle(string title)
        {
            // With no subscriber the page gets false; otherwise it gets the handler's answer.
            return OnSetWindowTitle?.Invoke(title) ?? false;
        }
    }
}

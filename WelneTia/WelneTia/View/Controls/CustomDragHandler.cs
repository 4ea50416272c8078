/*
 * Refuses every drag onto the page: OnDragEnter returns true for all of them, which cancels the
 * drag, so dropped files are not opened.
 */
using System.Collections.Generic;
using CefSharp;

namespace WelneTia.View.Controls
{
    /// <summary>
    /// 不接受拖到网页上的文件（否则浏览器会离开当前页面去打开文件）
    /// </summary>
    public class CustomDragHandler : IDragHandler
    {
        public bool OnDragEnter(IWebBrowser browser, IList<string> fileNames)
        {
            return true;
        }
    }
}

/*
 * Clears every item before the context menu is built, so right-clicking the page shows no browser
 * entries.
 */
using System.Collections.Generic;
using CefSharp;

namespace WelneTia.View.Controls
{
    /// <summary>
    /// 网页右键菜单：网页是程序的页面，不显示浏览器的右键菜单
    /// </summary>
    public class CustomContextMenu : IContextMenuHandler
    {
        public void OnBeforeContextMenu(IWebBrowser browser, IList<string> items)
        {
            items.Clear();
        }
    }
}

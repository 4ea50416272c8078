/*
 * Lets web navigations proceed inside the browser and hands URLs with any other scheme to the
 * operating system. A failed launch is logged.
 */
using System;
using System.Diagnostics;
using CefSharp;
using QuavoTor.Common.Logging;

namespace WelneTia.View.Controls
{
    /// <summary>
    /// 网页跳转：网页地址照常打开；其他协议的链接（如网页下载安装的插件所注册的协议）交给系统打开
    /// </summary>
    public class CustomRequestHandler : IRequestHandler
    {
        public bool OnBeforeBrowse(IWebBrowser browser, string url)
        {
            Uri uri;
            // URLs that don't parse, and http, https, file, about and data URLs, return false, so
            // the browser navigates as usual.
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri) || uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps
                || uri.Scheme == Uri.UriSchemeFile || uri.Scheme == "about" || uri.Scheme == "data")
            {
                return false;
            }
            try
            {
                Process.Start(url);
            }
            catch (Exception ex)
            {
                Logger.Log(LogType.Exception, "打开链接失败：" + url, ex);
            }
            // Returns true, cancelling the browser navigation, even when the launch failed.
            return true;
        }
    }
}

/*
 * Saves downloads without a dialog into a Download folder under the user folder. When a download
 * finishes, it raises OnDownloadComplete with the file's full path.
 */
using System;
using System.IO;
using CefSharp;
using QuavoTor;
using QuavoTor.Common.Logging;

namespace WelneTia.View.Controls
{
    /// <summary>
    /// 网页下载：不弹保存框，存到用户目录的下载文件夹，下载完成后通知文件路径
    /// </summary>
    public class CustomDownloadHandler : IDownloadHandler
    {
        public event EventHandler<string> OnDownloadComplete;

        public string OnBeforeDownload(IWebBrowser browser, DownloadItem item)
        {
            var folder = Path.Combine(Config.UserFolder, "Download");
            // CreateDirectory has no effect if the folder already exists.
            Directory.CreateDirectory(folder);
            Logger.LogInfo("下载：" + item.Url);
            // GetFileName drops any directory part, so a suggested a/b.pdf is saved as b.pdf in
            // that folder.
            return Path.Combine(folder, Path.GetFileName(item.SuggestedFileName));
        }

        public void OnDownloadUpdated(IWebBrowser browser, DownloadItem item)
        {
            if (item.IsComplete)
            {
                OnDownloadComplete?.Invoke(this, item.FullPath);
            }
        }
    }
}

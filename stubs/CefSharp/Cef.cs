// Stand-in for CefSharp (the embedded Chromium browser engine, which is not served here):
// the process-wide Cef start-up, its settings, the cookie manager, the browser host and the
// types the browser control hands out. No engine runs; pages are not fetched or rendered.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CefSharp
{
    public class CefSettings
    {
        public string Locale { get; set; }
        public string LogFile { get; set; }
        public IDictionary<string, string> CefCommandLineArgs { get; } = new Dictionary<string, string>();
    }

    public static class Cef
    {
        public static bool IsInitialized { get; private set; }

        /// <summary>Once per process, as the engine allows; a second call answers false.</summary>
        public static bool Initialize(CefSettings settings, bool performDependencyCheck, bool browserProcessHandler)
        {
            if (IsInitialized)
            {
                return false;
            }
            IsInitialized = true;
            return true;
        }

        public static void Shutdown()
        {
            IsInitialized = false;
        }

        public static ICookieManager GetGlobalCookieManager()
        {
            return new CookieManager();
        }
    }

    public interface ICookieManager
    {
        /// <summary>Answers how many cookies were deleted.</summary>
        Task<int> DeleteCookiesAsync(string url = null, string name = null);
    }

    internal class CookieManager : ICookieManager
    {
        public Task<int> DeleteCookiesAsync(string url = null, string name = null)
        {
            // The stand-in fetches no pages, so no cookie is ever stored.
            return Task.FromResult(0);
        }
    }

    /// <summary>The native browser behind a ChromiumWebBrowser.</summary>
    public interface IBrowser
    {
        void Reload(bool ignoreCache = false);
        void CloseBrowser(bool forceClose);
        void CloseDevTools();
    }

    /// <summary>The browser control as the handlers see it.</summary>
    public interface IWebBrowser
    {
        string Address { get; }
        void Load(string url);
    }

    /// <summary>A file the page downloads.</summary>
    public class DownloadItem
    {
        public string Url { get; set; }
        public string SuggestedFileName { get; set; }
        public string FullPath { get; set; }
        public bool IsComplete { get; set; }
    }

    // Handlers the pages hand to the browser. The stand-in fetches no page, so it downloads
    // nothing, shows no menu, opens no popup and takes no drop; it asks only the request handler,
    // before each load.
    public interface IDownloadHandler
    {
        /// <summary>Answers the full path to save the file to; null cancels the download.</summary>
        string OnBeforeDownload(IWebBrowser browser, DownloadItem item);

        void OnDownloadUpdated(IWebBrowser browser, DownloadItem item);
    }

    public interface IRequestHandler
    {
        /// <summary>True cancels the navigation to url.</summary>
        bool OnBeforeBrowse(IWebBrowser browser, string url);
    }

    public interface IContextMenuHandler
    {
        /// <summary>The items of the right-click menu about to show, which the handler may change.</summary>
        void OnBeforeContextMenu(IWebBrowser browser, IList<string> items);
    }

    public interface ILifeSpanHandler
    {
        /// <summary>True keeps the popup window from opening.</summary>
        bool OnBeforePopup(IWebBrowser browser, string targetUrl);
    }

    public interface IDragHandler
    {
        /// <summary>True refuses the files dragged onto the page.</summary>
        bool OnDragEnter(IWebBrowser browser, IList<string> fileNames);
    }

    public class FrameLoadStartEventArgs : EventArgs
    {
        public FrameLoadStartEventArgs(string url) { Url = url; }
        public string Url { get; }
    }

    public class FrameLoadEndEventArgs : EventArgs
    {
        public FrameLoadEndEventArgs(string url) { Url = url; }
        public string Url { get; }
    }

    public class LoadingStateChangedEventArgs : EventArgs
    {
        public LoadingStateChangedEventArgs(bool isLoading) { IsLoading = isLoading; }
        public bool IsLoading { get; }
    }

    public class JavascriptResponse
    {
        public bool Success { get; set; }
        public string Message { get; set; }
    }
}

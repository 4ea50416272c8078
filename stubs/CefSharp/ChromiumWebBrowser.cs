// Stand-in for CefSharp.Wpf.ChromiumWebBrowser (the WPF control of the embedded Chromium browser,
// which is not served here). It keeps the address it is given and its back history, shows that
// address as text, keeps the objects registered for scripts, lets the request handler cancel a
// load, and raises the load events as a page load would; no page is fetched, rendered or scripted.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace CefSharp.Wpf
{
    public class ChromiumWebBrowser : ContentControl, IWebBrowser
    {
        private readonly List<string> _history = new List<string>();
        private readonly Dictionary<string, object> _jsObjects = new Dictionary<string, object>();
        private readonly TextBlock _addressText = new TextBlock { TextWrapping = TextWrapping.Wrap };
        private string _address;
        private BrowserHost _host;
        private bool _closed;

        public ChromiumWebBrowser()
        {
            Content = _addressText;
            // As with the engine, the native browser is made once the control is in a window, and
            // it then loads the address set so far.
            Loaded += (s, e) =>
            {
                if (_host == null && !_closed)
                {
                    _host = new BrowserHost(this);
                    if (_address != null) Navigate(_address, true);
                }
            };
        }

        public event EventHandler<FrameLoadStartEventArgs> FrameLoadStart;
        public event EventHandler<FrameLoadEndEventArgs> FrameLoadEnd;
        public event EventHandler<LoadingStateChangedEventArgs> LoadingStateChanged;

        public IDownloadHandler DownloadHandler { get; set; }
        public IRequestHandler RequestHandler { get; set; }
        public IContextMenuHandler MenuHandler { get; set; }
        public ILifeSpanHandler LifeSpanHandler { get; set; }
        public IDragHandler DragHandler { get; set; }

        public string Address
        {
            get { return _address; }
            set { Load(value); }
        }

        public bool CanGoBack => _history.Count > 1;

        public void Load(string url)
        {
            if (_host == null)
            {
                // Not made yet (or closed): the address waits for the browser.
                _address = url;
                _addressText.Text = url;
                return;
            }
            if (string.IsNullOrEmpty(url)) return;
            if (RequestHandler != null && RequestHandler.OnBeforeBrowse(this, url)) return;
            Navigate(url, _history.Count == 0 || _history[_history.Count - 1] != url);
        }

        public void Back()
        {
            if (_host == null || !CanGoBack) return;
            _history.RemoveAt(_history.Count - 1);
            Navigate(_history[_history.Count - 1], false);
        }

        public IBrowser GetBrowser() => _host;

        public void Dispose() => _closed = true;

        /// <summary>Exposes obj to the page's scripts under name.</summary>
        public void RegisterJsObject(string name, object objectToBind, bool camelCaseJavascriptNames = true)
        {
            _jsObjects[name] = objectToBind;
        }

        public Task<JavascriptResponse> EvaluateScriptAsync(string script)
        {
            return Task.FromResult(new JavascriptResponse { Success = false, Message = "no script engine in this browser" });
        }

        public void ShowDevTools()
        {
            // There is no page inspector without the engine.
        }

        private void Navigate(string url, bool addToHistory)
        {
            _address = url;
            _addressText.Text = url;
            if (addToHistory) _history.Add(url);
            // The engine reports loads from its own thread, after the call returns; the stand-in
            // posts them to the control's dispatcher the same way.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                if (_host == null) return;
                LoadingStateChanged?.Invoke(this, new LoadingStateChangedEventArgs(true));
                FrameLoadStart?.Invoke(this, new FrameLoadStartEventArgs(url));
                FrameLoadEnd?.Invoke(this, new FrameLoadEndEventArgs(url));
                LoadingStateChanged?.Invoke(this, new LoadingStateChangedEventArgs(false));
            }));
        }

        private class BrowserHost : IBrowser
        {
            private readonly ChromiumWebBrowser _owner;

            public BrowserHost(ChromiumWebBrowser owner) { _owner = owner; }

            public void Reload(bool ignoreCache = false)
            {
                if (_owner._host == this) _owner.Navigate(_owner._address, false);
            }

            public void CloseBrowser(bool forceClose)
            {
                // A closed browser stays closed: it loads nothing more, as with the engine.
                if (_owner._host == this)
                {
                    _owner._host = null;
                    _owner._closed = true;
                }
            }

            public void CloseDevTools() { }
        }
    }
}

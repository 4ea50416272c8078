/*
 * Hosts a CefSharp Chromium browser in a WPF user control and wires it to the rest of the app. On
 * Loaded it initializes CEF once per process, builds the browser from StartUrl, binds script
 * objects, installs custom handlers and lays a loading overlay on top. On Unloaded it tears the
 * browser down unless the enclosing page is a cached HTML page. Browser callbacks go through
 * CommonHelper.InvokeOnUI before they touch dependency properties or visuals. Finished loads may
 * inject stored credentials into login pages that share StartUrl's origin, and load, status and
 * download events are raised again for subscribers.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using CefSharp;
using CefSharp.Wpf;
using MahApps.Metro.Controls;
using Newtonsoft.Json;
using WelneTia.Service.CefNotify;
using WelneTia.View.Pages;
using QuavoTor;
using QuavoTor.Common.Logging;
using QuavoTor.Common.Utility;
using QuavoTor.Logic.Manager;
using QuavoTor.View;

namespace WelneTia.View.Controls
{
    /// <summary>
    /// WebViewCefControl.xaml 的交互逻辑
    /// </summary>
    public partial class WebViewCefControl : UserControl
    {
        /// <summary>
        /// Null before the first Loaded and after Unloaded disposes it; Navigate, Back and Refresh
        /// check it first, so calls made in those windows do nothing.
        /// </summary>
        private ChromiumWebBrowser Browser;
        public JsEvent jsEvent { get; private set; }

        /// <summary>
        /// Full-cover white overlay with a progress ring, shown while the browser reports that it
        /// is loading.
        /// </summary>
        private Border Loading;

        /// <summary>
        /// Set only when BaseManager.HasWebDevTools was true when the browser was built; Unloaded
        /// removes the button and clears this field.
        /// </summary>
        private Button DevToolButton;

        /// <summary>
        /// Defaults to true, so credential injection on login pages is on unless a consumer turns
        /// it off.
        /// </summary>
        public static readonly DependencyProperty AutoLoginProperty = DependencyProperty.Register("AutoLogin", typeof(bool), typeof(WebViewCefControl), new PropertyMetadata(true));

        /// <summary>
        /// Changing StartUrl after the browser exists navigates at once; before that, Loaded only
        /// reads the value as the new browser's Address.
        /// </summary>
        public static readonly DependencyProperty StartUrlProperty = DependencyProperty.Register("StartUrl", typeof(string), typeof(WebViewCefControl), new PropertyMetadata(null, (sender, arg) =>
        {
            if ((sender as WebViewCefControl).Browser != null)
            {
                (sender as WebViewCefControl).Navigate(arg.NewValue as string);
            }
        }));

        /// <summary>
        /// Raised after every FrameLoadEnd, subframes included, with the CEF event args passed as
        /// the EventArgs.
        /// </summary>
        public event EventHandler LoadedCompleteEvent;

        public delegate void StatusEventHandler(object sender, bool loading);
        public event StatusEventHandler OnStatusChange;

        public delegate void DownloadCompleteHandler(object s, string filePath);
        /// <summary>
        /// Receives this control as sender, not the download handler, along with the saved file
        /// path.
        /// </summary>
        public event DownloadCompleteHandler OnDownloadComplete;

        public WebViewCefControl()
        {
            this.InitializeComponent();
            this.Loaded += WebViewCefControl_Loaded;
            this.Unloaded += WebViewCefControl_Unloaded;
        }

        public bool AutoLogin
        {
            get
            {
                return (bool)GetValue(AutoLoginProperty);
            }
            set
            {
                SetValue(AutoLoginProperty, value);
            }
        }

        public string StartUrl
        {
            get
            {
                return (string)GetValue(StartUrlProperty);
            }
            set
            {
                SetValue(StartUrlProperty, value);
            }
        }

        /// <summary>
        /// As with StartUrl, a later change is applied at once only when a browser exists and the
        /// new value is non-null; otherwise Loaded registers the current value.
        /// </summary>
        public static readonly DependencyProperty LocalJsEventProperty = DependencyProperty.Register("LocalJsEvent", typeof(BaseJsEvent), typeof(WebViewCefControl), new PropertyMetadata(null, (s, a) =>
        {
            if ((s as WebViewCefControl).Browser != null && a.NewValue != null)
            {
                (s as WebViewCefControl).RegistLocalJsEvent(a.NewValue as BaseJsEvent);
            }
        }));

        public BaseJsEvent LocalJsEvent
        {
            get
            {
                return (BaseJsEvent)GetValue(LocalJsEventProperty);
            }
            set
            {
                SetValue(LocalJsEventProperty, value);
            }
        }

        /// <summary>
        /// 加载制定的url
        /// </summary>
        /// <param name="url"></param>
        public void Navigate(string url)
        {
            if (Browser != null)
            {
                Browser.Load(url);
            }
        }

        /// <summary>
        /// 后退
        /// </summary>
        /// <returns></returns>
        public bool Back()
        {
            // Returns false when there is no browser or no history entry to go back to.
            if (Browser != null && Browser.CanGoBack)
            {
                Browser.Back();
                return true;
            }
            return false;
        }

        /// <summary>
        /// 刷新
        /// </summary>
        /// <param name="force">是否强刷新</param>
        public void Refresh(bool force = false)
        {
            // Does nothing while no browser is held (before Loaded or after Unloaded released it).
            if (Browser?.GetBrowser() != null)
            {
                if (force)
                {
                    // A forced refresh issues a new Load of the current Address instead of Reload,
                    // then returns so that Reload is not also called.
                    Browser.Load(Browser.Address);
                    return;
                }
                Browser.GetBrowser().Reload();
            }
        }

        private bool IsStartUrlOrigin(string url)
        {
            Uri start, current;
            return Uri.TryCreate(StartUrl, UriKind.Absolute, out start)
                && Uri.TryCreate(url, UriKind.Absolute, out current)
                && string.Equals(start.Scheme, current.Scheme, StringComparison.OrdinalIgnoreCase)
                && string.Equals(start.Authority, current.Authority, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Makes a value fit inside a single-quoted script literal. JsonConvert.ToString escapes it
        /// for a single-quote delimiter and wraps it in quotes, and Substring strips those two
        /// quotes. Example: O'Brien becomes 'O\'Brien' and is returned as O\'Brien; null becomes
        /// the empty string.
        /// </summary>
        private static string EscapeScriptString(string value)
        {
            string quoted = JsonConvert.ToString(value ?? string.Empty, '\'');
            return quoted.Substring(1, quoted.Length - 2);
        }

        private void Browser_FrameLoadEnd(object sender, FrameLoadEndEventArgs e)
        {
            // CEF raises FrameLoadEnd off the WPF thread, while AutoLogin is a dependency property
            // and Browser is a WPF element, so the work goes through InvokeOnUI.
            CommonHelper.InvokeOnUI(() =>
            {
                // Browser is checked again because Unloaded may have disposed it before this
                // queued work runs. The origin check keeps credentials out of pages that do not
                // share StartUrl's scheme and authority.
                if (AutoLogin && Browser != null && IsStartUrlOrigin(e.Url))
                {

                    // The two login forms use different field names. Each branch fills the fields'
                    // value attributes with escaped credentials and then calls the page's own
                    // login function; a URL matching neither branch gets no script.
                    if (e.Url.ToLower().Contains("login.jsp"))
                    {
                        string script = string.Format("document.getElementById('userAccount').setAttribute('value','{0}');document.getElementsByName('userPassword')[0].setAttribute('value','{1}');login();", EscapeScriptString(BaseManager.Username), EscapeScriptString(BaseManager.Password));
                        Browser.EvaluateScriptAsync(script);
                    }
                    else if (e.Url.ToLower().Contains("login.html"))
                    {
                        string script = string.Format("document.getElementsByName('username')[0].setAttribute('value','{0}');document.getElementsByName('pwd')[0].setAttribute('value','{1}');login();", EscapeScriptString(BaseManager.Username), EscapeScriptString(BaseManager.Password));
                        Browser.EvaluateScriptAsync(script);
                    }
                }

                // Raised whatever the auto-login outcome, without waiting for the injected script,
                // which EvaluateScriptAsync starts but this code does not await.
                LoadedCompleteEvent?.Invoke(sender, e);
            });
        }

        private void Browser_FrameLoadStart(object sender, FrameLoadStartEventArgs e)
        { }

        /// <summary>
        /// Loaded can fire again each time the control is re-entered into the tree, so the browser
        /// is built only when no live browser is held.
        /// </summary>
        private void WebViewCefControl_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Runs on every Loaded but returns early once CEF is initialized, so only the
                // first successful call applies its settings.
                InitCef();
                if (Browser == null)
                {
                    // A null Browser means a first load or a disposal in Unloaded; a browser that
                    // Unloaded kept for a cached page is reused with its page intact.
                    Browser = new CustomCefWebView { Address = StartUrl };

                    jsEvent = new JsEvent(Browser);
                    // Script objects are bound here, before the browser joins LayoutGrid and its
                    // CEF instance is created, since RegisterJsObject must come before browser
                    // creation.
                    Browser.RegisterJsObject(JsEvent.RegisterName, jsEvent, true);
                    RegistLocalJsEvent(LocalJsEvent);

                    Browser.Language = System.Windows.Markup.XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag);
                    var downloadHandler = new CustomDownloadHandler();
                    downloadHandler.OnDownloadComplete += (s, filePath) =>
                    {
                        OnDownloadComplete?.Invoke(this, filePath);
                    };

                    Browser.DownloadHandler = downloadHandler;

                    Browser.RequestHandler = new CustomRequestHandler();

                    Browser.MenuHandler = new CustomContextMenu();

                    Browser.LifeSpanHandler = new CustomLifeSpanHandler();
                    Browser.DragHandler = new CustomDragHandler();

                    Browser.FrameLoadStart += Browser_FrameLoadStart;
                    Browser.FrameLoadEnd += Browser_FrameLoadEnd;
                    Browser.LoadingStateChanged += Browser_LoadingStateChanged;

                    // Insertion order sets z-order in the grid: Loading, added after the browser,
                    // covers it, and the DevTool button, added last, sits above both.
                    LayoutGrid.Children.Add(Browser);

                    // Starts visible, so the white cover hides the page until LoadingStateChanged
                    // first reports that loading has stopped.
                    Loading = new Border()
                    {
                        Background = new SolidColorBrush(Colors.White),
                        Visibility = Visibility.Visible
                    };

                    Loading.Child = new ProgressRing
                    {
                        Width = 50,
                        Height = 50,
                        IsActive = true,
                        Foreground = XamlResource.color_text_accent_medium,
                    };
                    LayoutGrid.Children.Add(Loading);

                    if (BaseManager.HasWebDevTools)
                    {
                        Button btn = new Button { Content = "DevTool", HorizontalAlignment = System.Windows.HorizontalAlignment.Right, VerticalAlignment = System.Windows.VerticalAlignment.Top };

                        btn.Click += (s, ee) =>
                        {
                            Browser.ShowDevTools();
                        };

                        LayoutGrid.Children.Add(btn);
                        DevToolButton = btn;
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are logged, not rethrown. A browser assigned before the failure stays
                // in Browser, so the next Loaded will not rebuild it.
                Logger.Log(LogType.Exception, "Create ChromiumWebBrowser Exception:", ex);
            }
        }

        private void Browser_LoadingStateChanged(object sender, LoadingStateChangedEventArgs e)
        {
            // Marshalled like FrameLoadEnd; OnStatusChange subscribers get this control as sender
            // and the raw IsLoading flag.
            CommonHelper.InvokeOnUI(() =>
            {
                OnStatusChange?.Invoke(this, e.IsLoading);
                Loading.Visibility = e.IsLoading ? Visibility.Visible : Visibility.Collapsed;
            });
        }

        private void WebViewCefControl_Unloaded(object sender, RoutedEventArgs e)
        {
            if (Browser != null)
            {
                try
                {
                    //判断上级页面 如果是htmlWeb页面 CacheRequired==true 那么不关闭cef浏览器
                    FrameworkElement basePage = this;
                    // Climbs the logical Parent chain to the nearest BasePage; if none is found,
                    // the walk stops at the topmost FrameworkElement parent.
                    while (!(basePage is BasePage) && basePage.Parent is FrameworkElement)
                    {
                        basePage = (FrameworkElement)basePage.Parent;
                    }

                    // The browser is kept only when that ancestor is an HtmlWebPage with
                    // CacheRequired set. In that case nothing is removed, and the next Loaded
                    // finds Browser non-null and reuses it.
                    if (!(basePage is HtmlWebPage) || !(basePage as BasePage).CacheRequired)
                    {
                        var host = Browser.GetBrowser();
                        if (host != null)
                        {
                            // Dev tools are closed before the browser host is force-closed, so the
                            // page cannot hold the close open.
                            host.CloseDevTools();
                            host.CloseBrowser(forceClose: true);
                        }
                        LayoutGrid.Children.Remove(Browser);
                        LayoutGrid.Children.Remove(Loading);
                        if (DevToolButton != null)
                        {
                            LayoutGrid.Children.Remove(DevToolButton);
                            DevToolButton = null;
                        }
                        // Browser is set to null before Dispose, so queued UI callbacks and later
                        // calls see no browser, and the next Loaded builds a fresh one even if
                        // Dispose throws.
                        var closed = Browser;
                        Browser = null;
                        closed.Dispose();
                    }
                }
                catch (Exception ex)
                {
                    Logger.Log(LogType.Exception, "cefbrowser释放资源发生异常", ex);
                }
            }
        }

        /// <summary>
        /// 在window对象上添加一个对象、Native的对象将希望Javascript调用同样绑定在Window上(例如:'window.wpfObject')
        /// </summary>
        /// <param name="localJs"></param>
        private void RegistLocalJsEvent(BaseJsEvent localJs)
        {
            // Null is ignored. The object gets the browser before it is bound as pageExternal on
            // window, the name page scripts use to reach it.
            if (localJs != null)
            {
                localJs.SetBrowser(Browser);
                Browser.RegisterJsObject("pageExternal", localJs, true);
            }
        }

        /// <summary>
        /// Being public and static, it can be called without a control instance; CEF allows one
        /// initialization per process, and the IsInitialized check respects that.
        /// </summary>
        public static void InitCef()
        {
            try
            {
                if (Cef.IsInitialized)
                {
                    return;
                }
                // The settings fix the browser locale to zh-CN, write CEF's log under
                // Config.CefFolder and turn off GPU use through a command-line switch.
                CefSharp.CefSettings settings = new CefSharp.CefSettings();
                settings.Locale = "zh-CN";
                settings.LogFile = Path.Combine(Config.CefFolder, "cef.log");
                settings.CefCommandLineArgs.Add("disable-gpu", "1");

                bool initApp = Cef.Initialize(settings, true, false);
                // A false result and any exception are only logged, and callers still go on to
                // build browsers.
                if (!initApp)
                {
                    Logger.LogError("Cef初始化失败");
                }
            }
            catch (Exception ex)
            {
                Logger.Log(LogType.Exception, "Cef Init Failed !", ex);
            }
        }
    }
}

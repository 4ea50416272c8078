/*
 * Shows web content in the WebCtrl browser control, navigating to a URL built from the navigation
 * parameter. OnNavigatedTo accepts two parameter kinds: the first URL becomes the control's
 * StartUrl, and later URLs go through Navigate. After the control loads, it forwards script
 * requests to show or hide the back button. A finished .exe download triggers two chained
 * Ok/Cancel dialogs, install and then refresh, through the dialog service held by the last
 * DeliverModel parameter.
 */
using System;
using System.Windows;
using WelneTia.ViewModel;
using CefSharp;
using WelneTia.Service.CefNotify;
using QuavoTor.View;
using QuavoTor.Common.Utility;
using QuavoTor.Model.Bindable;
using QuavoTor.Service.Diaglog;
using System.IO;
using QuavoTor.Common.Logging;
using QuavoTor.Common;
using System.Diagnostics;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// HtmlWebPage.xaml 的交互逻辑
    /// </summary>
    public partial class HtmlWebPage : BasePage
    {
        /// <summary>
        /// Last URL resolved in OnNavigatedTo; it may be the Deliver_Back marker, which means no
        /// navigation happens.
        /// </summary>
        private string WebUrl;
        /// <summary>
        /// Decides the back button's visibility when a DeliverHtmlModel parameter arrives.
        /// </summary>
        private bool CanGoBack = true;
        /// <summary>
        /// Replaced on every navigation; it is null when the parameter is not a DeliverModel, and
        /// then the download prompts are skipped.
        /// </summary>
        private QuavoTor.Model.Bindable.DeliverModel deliver;
        public HtmlWebPage()
        { 
            // The page is cached by default; a DeliverHtmlModel navigation turns this off.
            CacheRequired = true;
            InitializeComponent(); 
            // Event wiring waits until the browser control has loaded; see WebCtrl_Loaded.
            WebCtrl.Loaded += WebCtrl_Loaded;
        }

        public override void OnNavigatedTo(object parameter)
        {
            // Captured before the type checks so the download handlers can later reach this
            // parameter's dialog service.
            deliver = parameter as QuavoTor.Model.Bindable.DeliverModel;
            // A parameter of neither kind leaves the URL, the browser and the back button
            // unchanged.
            if (parameter is Model.Bindable.DeliverHtmlModel)
            {
                CacheRequired = false;
                var para = parameter as Model.Bindable.DeliverHtmlModel;
                WebUrl = QuavoTor.Logic.Manager.BaseManager.RemakeUrl(para?.Url); 
                WebCtrl.LocalJsEvent = para.JsEvent;
                // A null StartUrl means the control has no page yet, so the URL becomes its start
                // page; after that, Navigate is used, and a null URL is ignored.
                if (WebCtrl.StartUrl == null)
                {
                    WebCtrl.StartUrl = WebUrl;
                }
                else
                {
                    if (WebUrl != null) WebCtrl.Navigate(WebUrl);
                }
                btn_back.Visibility = CanGoBack ? Visibility.Visible : Visibility.Collapsed;
                Logger.LogInfo($"HtmlWebPage:{WebUrl}");
            }
            else if (parameter is QuavoTor.Model.Bindable.DeliverModel)
            {
                // Keys starting with "TemplateWebPage" (any case) use the template URL builder,
                // while a null or other key uses RemakeUrl; an Info value that is not a string
                // reaches either builder as null.
                if((parameter as QuavoTor.Model.Bindable.DeliverModel).Key != null &&
                   (parameter as QuavoTor.Model.Bindable.DeliverModel).Key.StartsWith("TemplateWebPage", StringComparison.CurrentCultureIgnoreCase))
                {
                    WebUrl = QuavoTor.Logic.Manager.BaseManager.RemakeTemplatePageUrl((parameter as QuavoTor.Model.Bindable.DeliverModel).Info as string);
                }
                else
                {
                    WebUrl = QuavoTor.Logic.Manager.BaseManager.RemakeUrl((parameter as QuavoTor.Model.Bindable.DeliverModel)?.Info as string);
                }
                // When the builder returns the back marker, the browser keeps its current page and
                // nothing is logged.
                if (WebUrl != QuavoTor.Consts.Deliver_Back)
                {
                    if (WebCtrl.StartUrl == null)
                    {
                        WebCtrl.StartUrl = WebUrl;
                    }
                    else
                    {
                        if (WebUrl != null) WebCtrl.Navigate(WebUrl);
                    }
                    Logger.LogInfo($"HtmlWebPage:{WebUrl}");
                }
            }

        }
        

        /// <summary>
        /// Each handler is removed before it is added, because Loaded can fire again when the page
        /// is shown again, and this keeps one subscription; if jsEvent is null, script back-button
        /// requests are not wired.
        /// </summary>
        private void WebCtrl_Loaded(object sender, RoutedEventArgs e)
        {
            if (WebCtrl.jsEvent != null)
            {
                WebCtrl.jsEvent.OnSetBackBtnVisible -= JsEvent_OnSetBackBtnVisible;
                WebCtrl.jsEvent.OnSetBackBtnVisible += JsEvent_OnSetBackBtnVisible;
            } 

            WebCtrl.OnDownloadComplete -= WebCtrl_OnDownloadComplete;
            WebCtrl.OnDownloadComplete += WebCtrl_OnDownloadComplete;
        }

        
        /// <summary>
        /// Only a non-empty path whose extension is exactly ".exe" (compared case-sensitively) is
        /// offered for install, and only when a dialog service is available.
        /// </summary>
        private void WebCtrl_OnDownloadComplete(object s, string filePath)
        {
            if (!string.IsNullOrEmpty(filePath) && Path.GetExtension(filePath).Equals(".exe"))
            {
                var windowDialogService = deliver?.DiaLogService;
                if (windowDialogService != null)
                {
                    windowDialogService.ShowMessageOkCancel("插件已下载完成，是否立即安装？", "提示", "确认", "取消")
                        .ContinueWith(ret =>
                        {
                            if (ret.Result)
                            {
                                try
                                {
                                    var proc = new Process { StartInfo = { FileName = filePath } }; 
                                    proc.Start();
                                    CommonHelper.InvokeOnUI(() =>
                                    {
                                        WaitForRefresh();
                                    });
                                }
                                catch(Exception ex)
                                {
                                    Logger.Log(LogType.Exception, "插件启动发生异常", ex);
                                }
                            }
                        });
                }
            }
        }

        /// <summary>
        /// Second prompt, shown after the installer starts; on confirmation it refreshes the
        /// browser on the UI thread.
        /// </summary>
        void WaitForRefresh()
        {
            var windowDialogService = deliver?.DiaLogService;
            if (windowDialogService != null)
            {
                windowDialogService.ShowMessageOkCancel("安装完成后需要刷新该页面，现在是否刷新？", "提示", "立即刷新", "取消")
                .ContinueWith(ret =>
                   {
                       if (ret.Result)
                       {
                           CommonHelper.InvokeOnUI(() =>
                           {
                               WebCtrl.Refresh(true);
                           });
                       }
                   });
            }
        }

        /// <summary>
        /// Script events can arrive off the UI thread, so the visibility change is marshaled.
        /// </summary>
        private void JsEvent_OnSetBackBtnVisible(bool isShow)
        {
            CommonHelper.InvokeOnUI(() =>
            {
                btn_back.Visibility = isShow ? Visibility.Visible : Visibility.Collapsed;
            });

        }

        /// <summary>
        /// Browser history goes first; only when WebCtrl.Back reports false does the host's inner
        /// page service go back.
        /// </summary>
        private void OnBack_Click(object sender, RoutedEventArgs e)
        {
            if(!WebCtrl.Back())
                QuavoTor.ViewModel.ViewModelLocator.Common.HomeInnerPageService.GoBack();
        }
    }
}

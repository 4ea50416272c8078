/*
 * Hosts a browser control in a pop-up page. Init builds a URL from the delivered parameter, which
 * is either a DeliverHtmlModel carrying its own URL and JS event object or a plain DeliverModel
 * whose Info holds the address. The first time, that URL becomes the control's start URL; on later
 * calls the control navigates to it. Once the control has loaded, the page listens for finished
 * downloads: an .exe download leads to an install prompt, the file is launched, and a second
 * prompt offers to refresh. Both prompts go through the dialog service of the stored deliver
 * model, so Init must have run for them to appear.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using WelneTia.Model.Bindable;
using WelneTia.Service.CefNotify;
using WelneTia.View.Controls;
using WelneTia.ViewModel;
using QuavoTor;
using QuavoTor.Common.Logging;
using QuavoTor.Common.Utility;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Bindable;
using QuavoTor.Service.Diaglog;
using QuavoTor.View;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// HtmlPopWebPage.xaml 的交互逻辑
    /// </summary>
    public partial class HtmlPopWebPage : BasePopPage
    {
        /// <summary>
        /// Holds the last address computed by Init, already passed through one of BaseManager's
        /// remake methods.
        /// </summary>
        private string WebUrl;
        /// <summary>
        /// Kept from Init so later callbacks can reach its DiaLogService; while it is null, the
        /// null-conditional calls skip both prompts.
        /// </summary>
        private DeliverModel deliver;
        private bool CanGoBack = true;

        public HtmlPopWebPage()
        {
            InitializeComponent();
            // Handlers that need the control's JS bridge are attached on Loaded, where jsEvent is
            // checked.
            WebCtrl.Loaded += WebCtrl_Loaded;
        }

        public override void Init(DeliverModel parameter)
        {
            // The parameter is stored before the type check, so the prompts can use it whichever
            // branch runs.
            this.deliver = parameter;
            base.Init(deliver);
            if (parameter is DeliverHtmlModel)
            {
                //记录JS方法
                var deliver = parameter as DeliverHtmlModel;
                // Inside this branch the local deliver, which is the cast parameter, shadows the
                // field; the field keeps the original parameter.
                this.WebUrl = BaseManager.RemakeUrl(deliver?.Url);
                this.WebCtrl.LocalJsEvent = deliver.JsEvent;
                //首次导航
                if (this.WebCtrl.StartUrl == null)
                {
                    // On the first call StartUrl is set even if WebUrl is null. Later calls
                    // navigate only when a URL was produced, so otherwise the current page stays.
                    this.WebCtrl.StartUrl = WebUrl;
                }
                //之后导航
                else if(WebUrl!=null)
                {
                    this.WebCtrl.Navigate(WebUrl);
                }
                Logger.LogInfo("HtmlPopWebPage:" + this.WebUrl);
            }
            //为了兼容新的首页接口，新加了一个参数用于区分
            else if (parameter != null)
            {
                //设置访问地址
                if(parameter.Key != null && parameter.Key.StartsWith("TemplateWebPage",StringComparison.CurrentCultureIgnoreCase))
                {
                    // Keys starting with TemplateWebPage (case-insensitive, current culture) are
                    // built as template page URLs. Any other key, including a null one, goes
                    // through RemakeUrl.
                    this.WebUrl = BaseManager.RemakeTemplatePageUrl(parameter.Info as string);
                }
                else
                {
                    this.WebUrl = BaseManager.RemakeUrl(parameter?.Info as string);
                }
                // A result equal to Consts.Deliver_Back ends Init without navigating or logging.
                if(WebUrl== Consts.Deliver_Back)
                    return;
                //首次导航
                if (this.WebCtrl.StartUrl == null)
                {
                    this.WebCtrl.StartUrl = WebUrl;
                }
                //之后导航
                else if (WebUrl != null)
                {
                    this.WebCtrl.Navigate(WebUrl);
                }
                Logger.LogInfo("HtmlWebPage:" + this.WebUrl);
            }
        }
        //Loaded完成之后
        private void WebCtrl_Loaded(object sender, RoutedEventArgs e)
        {
            // When the control has no JS bridge, only the download handler is attached.
            if (WebCtrl.jsEvent != null)
            {
                WebCtrl.jsEvent.OnSetBackBtnVisible += JsEvent_OnSetBackBtnVisible;
            }
            //下载完毕之后提示启动exe
            WebCtrl.OnDownloadComplete += WebCtrl_OnDownloadComplete;
        }
        private void WebCtrl_OnDownloadComplete(object s,string filePath)
        {
            // The extension test is an ordinal, case-sensitive match on ".exe", so a path ending
            // in ".EXE" gets no prompt.
            if(!string.IsNullOrEmpty(filePath) && ".exe".Equals(System.IO.Path.GetExtension(filePath)))
            {
                // The continuation may run off the UI thread, so UI work inside it is marshalled
                // through CommonHelper.InvokeOnUI.
                deliver?.DiaLogService?.ShowMessageOkCancel("插件已下载完成，是否立即安装？", "提示", "确认", "取消").ContinueWith(ret =>
                {
                    if (ret.Result)
                    {
                        //启动插件安装
                        try
                        {
                            // Any exception from starting the file is caught and logged rather
                            // than shown to the user.
                            Process pro = new Process() { StartInfo = { FileName = filePath } };
                            pro.Start();
                            //插件启动时,需要告诉用户环境需要重启
                            CommonHelper.InvokeOnUI(() =>
                            {
                                // The refresh prompt appears straight after launch; it does not
                                // wait for the installer to exit.
                                this.WaitForRefresh();
                            });
                        }
                        catch (Exception ex)
                        {
                            Logger.Log(LogType.Exception, "插件启动发生异常", ex);
                        }
                    }
                });
            }
        }
        //提示用户安装完成后刷新
        private void WaitForRefresh()
        {
            // Confirming calls WebCtrl.Refresh(true) on the UI thread, while the refresh button
            // passes false.
            deliver?.DiaLogService?.ShowMessageOkCancel("安装完成后需要刷新该页面，现在是否刷新？", "提示", "立即刷新", "取消").ContinueWith(ret =>
            {
                if (ret.Result)
                {
                    CommonHelper.InvokeOnUI(() =>
                    {
                        this.WebCtrl.Refresh(true);
                    });
                }
            });
        }

        private void JsEvent_OnSetBackBtnVisible(bool isShow)
        {
            CommonHelper.InvokeOnUI(()=> {
            });
        }

        //刷新事件
        private void RefreshBtn_Click(object sender, RoutedEventArgs e)
        {
            WebCtrl.Refresh(false);
        }
        //返回网页的上一级
        private void BackBtn_Click(object sender, RoutedEventArgs e)
        {
           //交给Cef处理
           if (!WebCtrl.Back())
            {
                // Back() returning false means the browser had no history to return to, so
                // navigation falls back to the inner page service.
                QuavoTor.ViewModel.ViewModelLocator.Common.HomeInnerPageService.GoBack();
            }
        }
        //关闭事件
        private void Close_Click(object sender, RoutedEventArgs e)
        {
            OnInvoke.Invoke(true);
        }
    }
}

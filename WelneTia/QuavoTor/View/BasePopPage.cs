/*
 * Base for pages shown in a pop-up. Cancel and confirm are forwarded to the page's
 * BasePopViewModel. When DataContext is not one, the returned task completes with true.
 */
using System;
using System.Threading.Tasks;
using QuavoTor.Service.Diaglog;
using QuavoTor.ViewModel;

namespace QuavoTor.View
{
    /// <summary>
    /// 弹出页面基类：确认、取消交给页面的视图模型
    /// </summary>
    public class BasePopPage : BasePage, IPopPage
    {
        /// <summary>
        /// 页面自行关闭时调用
        /// </summary>
        public Action<bool> OnInvoke { get; set; }

        /// <summary>
        /// 打开页面的窗口的对话框服务
        /// </summary>
        public WindowDialogService DialogServiceInDeliver
        {
            // Null when the page has no deliver context.
            get { return DeliverContext?.DiaLogService; }
        }

        public virtual Task<bool> OnCancle()
        {
            return (DataContext as BasePopViewModel)?.OnCacnel() ?? Task.FromResult(true);
        }

        public virtual Task<bool> OnConfirm()
        {
            return (DataContext as BasePopViewModel)?.OnConfirm() ?? Task.FromResult(true);
        }
    }
}

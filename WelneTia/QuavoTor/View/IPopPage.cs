/*
 * Contract for a pop-up page that answers cancel and confirm asynchronously, each with a bool
 * result.
 */
using System;
using System.Threading.Tasks;

namespace QuavoTor.View
{
    public interface IPopPage
    {
        /// <summary>
        /// Settable callback taking a bool, which the page implementation calls.
        /// </summary>
        Action<bool> OnInvoke { get; set; }

        /// <summary>
        /// 取消弹出页面
        /// </summary>
        /// <returns></returns>
        System.Threading.Tasks.Task<bool> OnCancle();

        /// <summary>
        /// 确认弹出页面
        /// </summary>
        /// <returns></returns>
        System.Threading.Tasks.Task<bool> OnConfirm();
    }
}

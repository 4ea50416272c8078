/*
 * Declares a pop page's asynchronous cancel and confirm handlers, each returning a bool, plus a
 * settable bool callback.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Controls;

namespace WelneTia.View
{
    /// <summary>
    /// IPopPage
    /// </summary>
    public interface IPopPage
    {
        Task<bool> OnCancle();
        Task<bool> OnConfirm();
        Action<bool> OnInvoke { get; set; }
    }
}

/*
 * Default confirm and cancel handlers for pop-up view models. Each returns an already completed
 * task of true. Subclasses override OnConfirm and return false to keep the page open.
 */
using System.Threading.Tasks;

namespace QuavoTor.ViewModel
{
    /// <summary>
    /// 弹出页面的视图模型基类：确认、取消
    /// </summary>
    public class BasePopViewModel : BaseViewModel
    {
        /// <summary>
        /// 确认，结果为false时页面不关闭
        /// </summary>
        public virtual Task<bool> OnConfirm()
        {
            return Task.FromResult(true);
        }

        /// <summary>
        /// 取消
        /// </summary>
        public virtual Task<bool> OnCacnel()
        {
            return Task.FromResult(true);
        }
    }
}

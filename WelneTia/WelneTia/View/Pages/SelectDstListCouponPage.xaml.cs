/*
 * Pop-up page bound to a DstListCouponViewModel created with isDstList set to true. Confirming
 * always completes with true, and cancelling keeps the base pop-up behaviour.
 */
using System.Windows.Controls;
using WelneTia.ViewModel;
using QuavoTor.Model.Bindable;
using QuavoTor.View;
using MahApps.Metro.Controls;
using System.Threading.Tasks;
using WelneTia.Model.Bindable;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// 选择网点遍码单页面
    /// </summary>
    public partial class SelectDstListCouponPage : BasePopPage
    {
        public SelectDstListCouponPage()
        {
            InitializeComponent();
            // The named argument makes the flag passed to the view model clear at the call site.
            DataContext = new DstListCouponViewModel(isDstList: true);
        }

        public override Task<bool> OnConfirm()
        {
            // Completes with true on a task-pool task, so confirmation has no page-level
            // condition.
            return Task<bool>.Factory.StartNew(() =>
            {
                return true;
            });
        }

        /// <summary>
        /// Overrides only to hand straight back to the base cancel handling.
        /// </summary>
        public override Task<bool> OnCancle()
        {
            return base.OnCancle();
        }
    }
}

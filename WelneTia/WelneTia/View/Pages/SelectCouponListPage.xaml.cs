/*
 * Pop-up page bound to a new SelectCouponListViewModel. Init only passes the deliver model on to
 * the base page, and confirming always succeeds.
 */
using System.Windows.Controls;
using WelneTia.ViewModel;
using QuavoTor.Model.Bindable;
using QuavoTor.View;
using System.Threading.Tasks;
using MahApps.Metro.Controls;
using System.Windows;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// 选择码单弹出页面
    /// </summary>
    public partial class SelectCouponListPage : BasePopPage
    {
        public SelectCouponListPage()
        {
            InitializeComponent();
            DataContext = new SelectCouponListViewModel();
        }

        public override void Init(DeliverModel deliver)
        {
            base.Init(deliver);
        }

        public override Task<bool> OnConfirm()
        {
            // Completes with true on a task-pool task, so the page adds no check of its own before
            // the pop-up accepts.
            return Task<bool>.Factory.StartNew(() =>
            {
                return true;
            });
        }
    }
}

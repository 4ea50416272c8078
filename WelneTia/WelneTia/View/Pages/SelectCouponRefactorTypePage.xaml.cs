/*
 * Presents a set of coupon-type buttons in a popup. A click stores the chosen button's Tag as the
 * postback result and closes the popup through OnInvoke.
 */
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using WelneTia.Model.Bindable;
using QuavoTor.Model.Bindable;
using QuavoTor.View;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// SelectCouponRefactorTypePage.xaml 的交互逻辑
    /// </summary>
    public partial class SelectCouponRefactorTypePage : BasePopPage
    {
        public SelectCouponRefactorTypePage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 点击确定按钮时触发
        /// </summary>
        /// <returns>false则表示不退出</returns>
        public override Task<bool> OnConfirm()
        {
            // Confirm never vetoes closing, and it writes no result of its own.
            return Task.Factory.StartNew(() => { return true; });
        }

        private void CouponType_Click(object sender, RoutedEventArgs e)
        {
            // BackInfo is written only when the caller passed a DeliverPostBackModel.
            // OnInvoke(true) fires either way.
            if (DeliverContext is DeliverPostBackModel)
            {
                (DeliverContext as DeliverPostBackModel).BackInfo = ((Button)sender).Tag;
            }
            OnInvoke?.Invoke(true);
        }
    }
}

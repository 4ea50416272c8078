/*
 * Pop-up page that shows one coupon red package's pick record: the coupon, how many were received
 * out of the total, who received them and a status line. All display work happens in Init from an
 * R1105GetCouponPickRecord; the Loaded and selection handlers are empty, confirm completes with
 * true and the cancel button closes the page.
 */
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using QuavoTor.Model.Bindable;
using QuavoTor.View;
using WelneTia.ViewModel;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using WelneTia.Model.Contract;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// HIMPickCouponPage.xaml 的交互逻辑
    /// </summary>
    public partial class HIMPickCouponPage : BasePopPage
    {
        public HIMPickCouponPage()
        {
            InitializeComponent();
            this.Loaded += HIMPickCouponPage_Loaded;
        }

        void HIMPickCouponPage_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void CouponCb_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        public override void Init(DeliverModel deliver)
        {
            base.Init(deliver);
            // Any other Info type leaves the page unfilled.
            if (deliver.Info is R1105GetCouponPickRecord)
            {
                R1105GetCouponPickRecord record = deliver.Info as R1105GetCouponPickRecord;
                ConponCtrl.DataContext = new ShowCouponModel(record.redPackCouponInfo);
                // receivedAmount and amount are assigned straight to Run text, so they are shown
                // exactly as the record gives them.
                this.PickCountRun.Text = record.redPackCouponInfo.receivedAmount;
                this.CountRun.Text = record.redPackCouponInfo.amount;
                PickCouponLV.ItemsSource = record.redPackRecevieds;
                // Status "0" shows the expired hint and the lost-coupon grid, "1" shows the
                // waiting hint with the grid hidden, "2" hides both; any other value leaves these
                // controls as the XAML set them.
                switch (record.redPackCouponInfo.status)
                {
                    case "0":
                        PickStatusRun.Text = "已过期：";
                        CollectTxb.Visibility = Visibility.Visible;
                        CollectTxb.Text = "该优惠券超过24小时未领取";
                        CouponLostGrid.Visibility = Visibility.Visible;
                        break;
                    case "1":
                        PickStatusRun.Text = "等待领取：";
                        CollectTxb.Visibility = Visibility.Visible;
                        CollectTxb.Text = "还没有人领取你的优惠券";
                        CouponLostGrid.Visibility = Visibility.Collapsed;
                        break;
                    case "2":
                        PickStatusRun.Text = "已领取：";
                        CollectTxb.Visibility = Visibility.Collapsed;
                        CollectTxb.Text = "";
                        CouponLostGrid.Visibility = Visibility.Collapsed;
                        break;
                }
            }
        }

        public override Task<bool> OnConfirm()
        {
            return Task.Factory.StartNew(() =>
            {
                return true;
            });
        }

        private void CancelBtn_Click(object sender, RoutedEventArgs e)
        {
            // Closes through OnInvoke(true) directly rather than going through OnConfirm.
            OnInvoke(true);
        }
    }
}

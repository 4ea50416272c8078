/*
 * Pop-up page for handing out a coupon red package to a team or a single chat. Loaded fetches
 * coupons through CouponManager and fills the combo box; Init reads the CouponRedPackageArgs that
 * fix the team id and the largest allowed count. OnConfirm checks dates, coupon and count, then
 * asks CouponManager to create the red package and, on success, writes the memo and red package id
 * back into the same args object before calling its CallbackSendCoupon.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using WelneTia.Model.Contract;
using WelneTia.ViewModel;
using QuavoTor.Model.Bindable;
using QuavoTor.Module.IM;
using QuavoTor.Service.Diaglog;
using QuavoTor.View;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// HIMIssueCouponPage.xaml 的交互逻辑
    /// </summary>
    public partial class HIMIssueCouponPage : BasePopPage
    {
        /// <summary>
        /// Taken from the home inner page service on Loaded and used to report CouponManager
        /// results; OnConfirm's input checks use MessageBox instead.
        /// </summary>
        private WindowDialogService DialogService;
        /// <summary>
        /// Each pair holds a coupon and its title; the combo shows the title and the selection
        /// handler reads back the Key.
        /// </summary>
        private ObservableCollection<KeyValuePair<ShowCouponModel, string>> AllCouponList = new ObservableCollection<KeyValuePair<ShowCouponModel, string>>();
        private string _teamId;
        /// <summary>
        /// Upper bound for the count typed on confirm: 1 for a non-team red package, the args'
        /// MaxAmount otherwise.
        /// </summary>
        private int _maxAmount;
        /// <summary>
        /// Kept so the create callback can fill Memo and RedPackageId and call CallbackSendCoupon
        /// on the very object the caller passed in.
        /// </summary>
        private CouponRedPackageArgs _couponArgs;

        public HIMIssueCouponPage()
        {
            InitializeComponent();
            this.Loaded += HIMIssueCouponPage_Loaded;
        }

        void HIMIssueCouponPage_Loaded(object sender, RoutedEventArgs e)
        {
            DialogService = ViewModelLocator.Common.HomeInnerPageService.GetDialogService();
            CouponManager.GetCouponsAndDetail((isSucc, msg, data) =>
            {
                if (isSucc)
                {
                    for (int i = 0; i < data.couponList.Length; i++)
                    {
                        ShowCouponModel coupon = new ShowCouponModel(data.couponList[i]);
                        // Coupons with an empty title are dropped and never offered.
                        if (!string.IsNullOrEmpty(coupon.Title))
                        {
                            AllCouponList.Add(new KeyValuePair<ShowCouponModel, string>(coupon, coupon.Title));
                        }
                    }
                    CouponCb.ItemsSource = AllCouponList;
                }
                else
                {
                    DialogService.ShowMessage(msg, "提示");
                }
            });
        }

        private void CouponCb_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (CouponCb.SelectedItem != null)
            {
                ConponCtrl.DataContext = DatePanel.DataContext = ((KeyValuePair<ShowCouponModel, string>)CouponCb.SelectedItem).Key;
            }
        }

        public override void Init(DeliverModel deliver)
        {
            base.Init(deliver);
            // Init dereferences the args right away, so deliver.Info must be a
            // CouponRedPackageArgs; the count starts at 1, which fits either limit.
            _couponArgs = deliver.Info as CouponRedPackageArgs;
            CouponCountTxb.Text = "1";
            _teamId = _couponArgs.TeamId;
            // A single-chat package allows one coupon, so the count box is locked at 1.
            if (!_couponArgs.IsTeamRedpackage)
            {
                _maxAmount = 1;
                CouponCountTxb.IsReadOnly = true;
            }
            else
            {
                _maxAmount = _couponArgs.MaxAmount;
            }
        }

        /// <summary>
        /// 发放优惠券
        /// true 取消
        /// false 其他错误 直接关闭
        /// </summary>
        public override Task<bool> OnConfirm()
        {
            // Checks run in order and stop at the first failure, each showing a message box and
            // completing with false.
            if (!StartDate.SelectedDate.HasValue || !EndDate.SelectedDate.HasValue)
            {
                MessageBox.Show("请选择发放时间", "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return Task.Factory.StartNew(() =>
                {
                    return false;
                });
            }

            if (CouponCb.SelectedItem == null)
            {
                MessageBox.Show("请选择发放的优惠券", "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return Task.Factory.StartNew(() =>
                {
                    return false;
                });
            }
            // Accepts only digits with no leading zero, so "0", "-1" and "" fail here, while "3"
            // passes on to the range check.
            Regex reg = new Regex(@"^[1-9]\d*$");
            if (!reg.IsMatch(CouponCountTxb.Text))
            {
                MessageBox.Show("请输入正确优惠券数目", "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return Task.Factory.StartNew(() =>
                {
                    return false;
                });
            }
            int amount;
            // Catches what the pattern lets through: with _maxAmount 2, "3" fails; a digit run too
            // long for int, such as "99999999999", makes TryParse fail and lands here too.
            if (!int.TryParse(CouponCountTxb.Text, out amount) || amount > _maxAmount || amount < 1)
            {
                MessageBox.Show("优惠券数量不能为空并且不能大于群成员数目", "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return Task.Factory.StartNew(() =>
                {
                    return false;
                });
            }

            if (CouponCb.SelectedItem != null && StartDate.SelectedDate.HasValue && EndDate.SelectedDate.HasValue)
            {
                KeyValuePair<ShowCouponModel, string> item = (KeyValuePair<ShowCouponModel, string>)CouponCb.SelectedItem;
                //发放优惠券
                string startDate = StartDate.SelectedDate.Value.ToString("yyyy-MM-dd");
                // The local EndDate string shadows the EndDate picker, hence this.EndDate; both
                // dates are sent as yyyy-MM-dd strings.
                string EndDate = this.EndDate.SelectedDate.Value.ToString("yyyy-MM-dd");
                CouponManager.CreateCouponRedPackage(item.Key.CouponId, amount, startDate, EndDate, _teamId, (isSucc, msg, result) =>
                {
                    // On success the args get the coupon's Memo and the returned redPackageId
                    // before CallbackSendCoupon, so the caller sees both when notified.
                    if (isSucc)
                    {
                        DialogService.ShowMessage("发放优惠券成功！", "提示");
                        _couponArgs.Memo = item.Key.Memo;
                        _couponArgs.RedPackageId = result.redPackageId;
                        _couponArgs.CallbackSendCoupon(isSucc);
                    }
                    else
                    {
                        DialogService.ShowMessage(msg, "提示");
                    }
                });
            }


            // Completes with true once the request is made, regardless of the outcome later passed
            // to the callback.
            return Task.Factory.StartNew(() =>
            {
                return true;
            });
        }

        /// <summary>
        /// Cancel always completes with true.
        /// </summary>
        public override Task<bool> OnCancle()
        {
            return Task.Factory.StartNew(() =>
            {
                return true;
            });
        }
    }
}

/*
 * Shows the prize voucher for one store's order-meeting entry. On load it reads the store row from
 * the deliver context, requests the voucher by activity id, store id and voucher type, and stores
 * the result in Voucher for binding. Without a store row it does nothing.
 */
using WelneTia.Logic.ApiClient;
using WelneTia.Logic.Manager;
using WelneTia.Model.Contract;
using QuavoTor.ViewModel;

namespace WelneTia.ViewModel.Pages
{
    /// <summary>
    /// 订货会门店兑奖凭证：打开时按门店与活动取凭证
    /// </summary>
    public class PaymentVoucherViewModel : BasePopViewModel
    {
        private Store990 _store;
        private Receipt7015 _voucher;

        /// <summary>
        /// 门店（订货会门店订货的行）
        /// </summary>
        public Store990 Store
        {
            get { return _store; }
            set { Set(() => Store, ref _store, value); }
        }

        /// <summary>
        /// 凭证
        /// </summary>
        public Receipt7015 Voucher
        {
            get { return _voucher; }
            set { Set(() => Voucher, ref _voucher, value); }
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            Store = DeliverContext?.Info as Store990;
            if (Store == null)
            {
                return;
            }
            // 凭证类型随门店的兑奖状态（DeliverModel.Key）
            int type;
            // A missing or non-numeric key leaves type at 0, because TryParse sets its out value
            // to 0 on failure.
            int.TryParse(DeliverContext.Key, out type);
            OrderMeetingManager.GetPayVoucher(Store.activityId.ToString(), Store.storeId.ToString(), type, (isSuc, msg, data) =>
            {
                if (isSuc)
                {
                    Voucher = data;
                }
                else
                {
                    // The null-conditional call means a failure shows nothing when no dialog
                    // service is set.
                    DialogService?.ShowMessage(msg, "提示");
                }
            });
        }
    }
}

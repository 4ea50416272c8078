/*
 * Collects a recharge amount, a present amount and a remark for one store in a popup and submits
 * them on confirm. OnInit takes the store from DeliverContext.Info, OnConfirm validates the
 * strings through CheckInput, and only then calls StoreManager.SubmitStoreRecharge, turning its
 * callback into the Task<bool> it returns. PresentAmount starts as "0", so leaving it untouched
 * passes validation and sends zero.
 */
using WelneTia.Model.Bindable;
using WelneTia.Logic.Manager;
using QuavoTor.ViewModel;
using System.Threading.Tasks;

namespace WelneTia.ViewModel
{
    public class StoreRechargeViewModel : BasePopViewModel
    {
        public ShowStoreModel ShowStore { get; set; }

        #region Bind Property
        
        private string _rechargeAmount;
        public string RechargeAmount
        {
            get { return _rechargeAmount; }
            set { Set(() => RechargeAmount, ref _rechargeAmount, value); }
        }
        private string _presentAmount = "0";
        public string PresentAmount
        {
            get { return _presentAmount; }
            set { Set(() => PresentAmount, ref _presentAmount, value); }
        }
        private string _remark;
        public string Remark
        {
            get { return _remark; }
            set { Set(() => Remark, ref _remark, value); }
        }
        
        #endregion

        #region 构造函数

        public StoreRechargeViewModel()
            : base()
        {
            if (IsInDesignMode)
            {
                return;
            }
        }
        #endregion

        #region 重载

        protected override void OnInit()
        {
            base.OnInit();
            if (DeliverContext.Info is ShowStoreModel)
            {
                // Set only when Info is a ShowStoreModel; CheckInput and OnConfirm read the store
                // code and balances from it.
                ShowStore = DeliverContext.Info as ShowStoreModel;
            }
        }

        public override Task<bool> OnConfirm()
        {
            // The source bridges the manager's callback to the returned task: true only when the
            // response has data and Ok is set, false on validation failure or any other response.
            TaskCompletionSource<bool> taskSrc = new TaskCompletionSource<bool>();
            string errMsg = CheckInput();
            if (string.IsNullOrEmpty(errMsg))
            {
                // CheckInput accepts only whole numbers, since int.Parse throws on values like
                // "10.5". Only whole numbers get through to this point.
                StoreManager.SubmitStoreRecharge(
                    int.Parse(ShowStore.sfaStore.storeCode),
                    int.Parse(RechargeAmount),
                    int.Parse(PresentAmount),
                    Remark,
                    r =>
                    {
                        if (r.GotData() && r.Ok)
                        {
                            taskSrc.TrySetResult(true);
                            DialogService.ShowMessage("充值成功", "提示");
                        }
                        else
                        {
                            taskSrc.TrySetResult(false);
                            DialogService.ShowMessage(r.subMessage, "提示");
                        }
                    });
            }
            else
            {
                DialogService.ShowMessage(errMsg, "提示");
                // Invalid input completes the task at once with false, after showing the first
                // error found.
                taskSrc.TrySetResult(false);
            }
            return taskSrc.Task;
        }
        #endregion

        #region 数据验证
        private string CheckInput()
        {
            string errMsg = string.Empty;
            int storeCode;
            // Checks stop at the first failure: store code, then recharge amount, then present
            // amount; an empty string means all of them passed.
            if (ShowStore.sfaStore == null || !int.TryParse(ShowStore.sfaStore.storeCode, out storeCode))
            {
                errMsg = "门店信息错误";
            }
            else
            {
                int rechargeAmount;
                // A negative amount is allowed down to minus the store's current balance, and the
                // upper test lets an int up to 999999 pass. Example: with a balance of 500, -500
                // through 999999 are accepted, while -600 fails.
                if (!int.TryParse(RechargeAmount, out rechargeAmount)
                    || !(rechargeAmount + ShowStore.sfaStore.rechargeAmount >= 0)
                    || !(rechargeAmount < 999999.99))
                {
                    errMsg = string.Format("充值金额有效数字范围为({0}至{1})", -ShowStore.sfaStore.rechargeAmount, 999999.99);
                }
                else
                {
                    int presentAmount;
                    if (!int.TryParse(PresentAmount, out presentAmount)
                        || !(presentAmount + ShowStore.sfaStore.donationAmount >= 0)
                        || !(presentAmount < 999999.99))
                    {
                        // Same rule as the recharge amount, but against the store's donation
                        // balance.
                        errMsg = string.Format("赠送金额有效数字范围为({0}至{1})", -ShowStore.sfaStore.donationAmount, 999999.99);
                    }
                }
            }
            return errMsg;
        }
        #endregion
    }
}

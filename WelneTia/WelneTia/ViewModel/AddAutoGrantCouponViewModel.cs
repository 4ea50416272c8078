/*
 * Drives the auto-grant popup for one coupon. OnInit reads the coupon and starts a settings model.
 * If auto grant is already on, OnLoaded fetches the existing config to display. OnConfirm then
 * either validates the input and sends an add request, or sends a stop request, and completes with
 * the server's success flag.
 */
using System.Threading.Tasks;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using QuavoTor.Logic.Manager;
using QuavoTor.ViewModel;

namespace WelneTia.ViewModel
{
    /// <summary>
    /// 新店自动发券：未开启的优惠券填写有效期和发行总量后开启；已开启的显示其设置，确定即停止
    /// </summary>
    public class AddAutoGrantCouponViewModel : BasePopViewModel
    {
        private ShowCouponRefactorModel _showCouponModel;
        private ShowAutoGrantCouponModel _autoGrant;

        public ShowCouponRefactorModel ShowCouponModel
        {
            get { return _showCouponModel; }
            set { Set(() => ShowCouponModel, ref _showCouponModel, value); }
        }

        public ShowAutoGrantCouponModel AutoGrant
        {
            get { return _autoGrant; }
            set { Set(() => AutoGrant, ref _autoGrant, value); }
        }

        /// <summary>
        /// 已开启自动发放
        /// </summary>
        private bool IsAutoGrant => ShowCouponModel?.IsAutoGrant == true;

        protected override void OnInit()
        {
            base.OnInit();
            ShowCouponModel = DeliverContext.Info as ShowCouponRefactorModel;
            // An active grant starts from the null-argument constructor, which OnLoaded replaces
            // once the stored config arrives. An inactive one gets an empty model for input.
            AutoGrant = IsAutoGrant ? new ShowAutoGrantCouponModel(null) : new ShowAutoGrantCouponModel();
            AutoGrant.CouponName = ShowCouponModel?.TemplateName;
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            if (IsAutoGrant)
            {
                CouponManager.AutoGrantCouponForNewStore(OpType.get, ShowCouponModel.ShowData.automateConfigId, ShowCouponModel.CouponId, null, (isSuc, errorMsg, result) =>
                {
                    if (isSuc)
                    {
                        // A new model replaces the one from OnInit, so the coupon name is copied
                        // again. result or its config may be null.
                        AutoGrant = new ShowAutoGrantCouponModel(result?.automateConfig) { CouponName = ShowCouponModel.TemplateName };
                    }
                    else
                    {
                        DialogService.ShowMessage(errorMsg, "提示");
                    }
                });
            }
        }

        public override Task<bool> OnConfirm()
        {
            var task = new TaskCompletionSource<bool>();
            // Only a new grant is validated, because stopping needs no input. A failed check
            // completes with false and sends no request.
            if (!IsAutoGrant && !AutoGrant.CheckValue())
            {
                DialogService.ShowMessage(AutoGrant.ErrorMsg, "提示");
                task.SetResult(false);
                return task.Task;
            }
            // With the coupon already on, stop is sent with its config id and null settings. With
            // it off, add is sent with the entered settings.
            CouponManager.AutoGrantCouponForNewStore(IsAutoGrant ? OpType.stop : OpType.add, ShowCouponModel.ShowData?.automateConfigId, ShowCouponModel.CouponId,
                IsAutoGrant ? null : AutoGrant, (isSuc, errorMsg, result) =>
                {
                    if (!isSuc)
                    {
                        DialogService.ShowMessage(errorMsg, "提示");
                    }
                    // Set inside the callback, so the result waits for the server's reply and is
                    // false on failure.
                    task.SetResult(isSuc);
                });
            return task.Task;
        }
    }
}

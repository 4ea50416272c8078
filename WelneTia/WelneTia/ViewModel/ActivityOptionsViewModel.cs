/*
 * A popup view model that changes one activity's status. OnInit takes the activity from the
 * deliver context. Each command sends one request for that activity's id: open, close, or move
 * into or out of the recycle bin. Every callback goes through ShowError, so a failure shows the
 * server message and a success shows nothing.
 */
using GalaSoft.MvvmLight.Command;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using QuavoTor.ViewModel;

namespace WelneTia.ViewModel
{
    /// <summary>
    /// 活动管理弹窗：开启、停止一个活动或把它移入、移出回收站；按钮点击后页面关闭
    /// </summary>
    public class ActivityOptionsViewModel : BasePopViewModel
    {
        /// <summary>
        /// Set from the deliver context in OnInit; every command reads PromotionActivity from it
        /// when it runs.
        /// </summary>
        private ShowSeckillActivityModel _activity;
        private RelayCommand _openActivityCmd;
        private RelayCommand _closeActivityCmd;
        private RelayCommand _recycleActivityCmd;

        /// <summary>
        /// 要管理的活动
        /// </summary>
        public ShowSeckillActivityModel Activity
        {
            get { return _activity; }
            set { Set(() => Activity, ref _activity, value); }
        }

        /// <summary>
        /// Each command is built on first access and cached in its backing field, so the binding
        /// always gets the same instance.
        /// </summary>
        public RelayCommand OpenActivityCmd => _openActivityCmd ?? (_openActivityCmd = new RelayCommand(() =>
        {
            CouponManager.ModifyActivityStatus(Activity.PromotionActivity.activityId, Consts.ActivityStatus_IsOpen, (isSuc, errorMsg, result) => ShowError(isSuc, errorMsg));
        }));

        public RelayCommand CloseActivityCmd => _closeActivityCmd ?? (_closeActivityCmd = new RelayCommand(() =>
        {
            CouponManager.ModifyActivityStatus(Activity.PromotionActivity.activityId, Consts.ActivityStatus_IsClosed, (isSuc, errorMsg, result) => ShowError(isSuc, errorMsg));
        }));

        /// <summary>
        /// 回收站里的活动移出，其他的移入
        /// </summary>
        public RelayCommand RecycleActivityCmd => _recycleActivityCmd ?? (_recycleActivityCmd = new RelayCommand(() =>
        {
            // Toggles the state: an activity flagged as deleted is sent the undelete value, and
            // any other flag value is sent the delete value.
            var isDelete = Activity.PromotionActivity.isDelete == Consts.ActivityStatus_IsDelete ? Consts.ActivityStatus_UnDelete : Consts.ActivityStatus_IsDelete;
            CouponManager.ModifyActivityRecycleStatus(Activity.PromotionActivity.activityId, isDelete, (isSuc, errorMsg, result) => ShowError(isSuc, errorMsg));
        }));

        protected override void OnInit()
        {
            base.OnInit();
            Activity = DeliverContext?.Info as ShowSeckillActivityModel;
        }

        /// <summary>
        /// The shared callback handler: the result object is ignored, and only a failure produces a
        /// message.
        /// </summary>
        private void ShowError(bool isSuc, string errorMsg)
        {
            if (!isSuc)
            {
                DialogService.ShowMessage(errorMsg, "提示");
            }
        }
    }
}

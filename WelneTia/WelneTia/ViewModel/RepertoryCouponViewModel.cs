/*
 * Backs a popup for a coupon's repertory settings. OnInit takes the coupon from the context and
 * parses the key as an OpType: get opens an existing setting, and any other parsed value opens a
 * new one. In view mode the setting is loaded once the popup has loaded, and confirming stops it.
 * In new mode confirming saves the entered values. OnConfirm turns the manager callbacks into the
 * Task<bool> the popup base works with.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Threading.Tasks;
using QuavoTor.ViewModel;
using QuavoTor.Logic.Manager;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using System.Windows;
using WelneTia.Model.Contract;

namespace WelneTia.ViewModel
{
    public class RepertoryCouponViewModel : BasePopViewModel
    {
        public bool IsView { get; set; }
        public bool IsNew { get; set; }
        private ShowRepertoryCouponModel _showRepertory;
        public ShowRepertoryCouponModel ShowRepertory
        {
            get { return _showRepertory; }
            set { Set(() => ShowRepertory, ref _showRepertory, value); }
        }

        private ShowCouponRefactorModel _showCouponModel;
        public ShowCouponRefactorModel ShowCouponModel
        {
            get
            {
                return _showCouponModel;
            }

            set
            {
                Set(() => ShowCouponModel, ref _showCouponModel, value);
            }
        }

        protected override void OnInit()
        {
            base.OnInit();
            ShowRepertory = new ShowRepertoryCouponModel();

            // Both checks must pass; otherwise IsView and IsNew both stay false and neither branch
            // of OnConfirm runs.
            if (DeliverContext.Info is ShowCouponRefactorModel && Enum.TryParse<OpType>(DeliverContext.Key, out OpType opType))
            {
                ShowCouponModel = DeliverContext.Info as ShowCouponRefactorModel;
                IsView = (opType == OpType.get);
                IsNew = !IsView;
            }
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            // Only view mode loads existing data; new mode starts from the empty model made in
            // OnInit.
            if (IsView)
            {
                LoadRepertoryCouponInfo();
            }
        }

        public override Task<bool> OnConfirm()
        {
            // The task is completed inside the manager callback with its success flag, so a failed
            // call first shows its message and then resolves false.
            TaskCompletionSource<bool> task = new TaskCompletionSource<bool>();
            if (IsNew)
            {
                try
                {
                    // An exception from GetSenderModel or from the save call is caught below,
                    // shown as a message, and resolves the task to false.
                    ShowRepertoryCouponModel showModel = ShowRepertory.GetSenderModel();
                    // The popup's coupon id is stamped on the built model before it is sent.
                    showModel.CouponId = ShowCouponModel.CouponId;
                    CouponManager.SaveRepertoryCoupon(showModel, (isSuc, errMsg, result) =>
                    {
                        if (!isSuc)
                        {
                            DialogService.ShowMessage(errMsg, "提示");
                        }
                        task.SetResult(isSuc);
                    });
                }
                catch (Exception err)
                {
                    task.SetResult(false);
                    DialogService.ShowMessage(err.Message, "提示");
                }
            }
            else if (IsView)
            {
                CouponManager.StopRepertoryCoupon(ShowCouponModel.CouponId, (isSuc, errMsg, result) =>
                {
                    if (!isSuc)
                    {
                        DialogService.ShowMessage(errMsg, "提示");
                    }
                    task.SetResult(isSuc);
                });
            }

            return task.Task;
        }

        private void LoadRepertoryCouponInfo()
        {
            // On failure ShowRepertory keeps the empty model created in OnInit.
            CouponManager.GetRepertoryCoupon(ShowCouponModel.CouponId, (isSuc, errMsg, result) =>
            {
                if (isSuc)
                {
                    ShowRepertory = new ShowRepertoryCouponModel(result);
                }
                else
                {
                    DialogService.ShowMessage(errMsg, "提示");
                }
            });
        }
    }
}

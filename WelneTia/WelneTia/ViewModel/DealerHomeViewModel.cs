/*
 * Extends the shared home screen for the dealer side. After the base load, OnLoaded refreshes the
 * main menu, decides whether the wallet menu is shown, opens the home page and starts the marquee
 * service. It can also start two chains of dialogs. One runs when the login screen passed header
 * code "102112" and ends, after a confirmed password change, back at the login window. The other
 * asks for a qualification declaration when the qualification check has not passed. Dialog results
 * arrive in task continuations, so UI work inside them is sent back through
 * CommonHelper.InvokeOnUI.
 */
using System;
using System.Linq;
using System.Windows;
using WelneTia.EnumType;
using WelneTia.Logic.Manager;
using QuavoTor;
using QuavoTor.Common.Logging;
using QuavoTor.Common.Utility;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Bindable;
using QuavoTor.Service.Diaglog;
using QuavoTor.Service.Navigation;
using QuavoTor.ViewModel;

namespace WelneTia.ViewModel
{
    public class DealerHomeViewModel : HomeViewModel
    {
        protected override void OnMainMenuSelected(MainMenu value)
        {
            base.OnMainMenuSelected(value);
            // The base handler runs for every menu; only the menu with Id "_ddgl" also triggers an
            // order-status refresh.
            if (value.Id == "_ddgl")
            {
                ViewModelLocator.Common.UpdateOrderStatus(value);
            }
        }

        protected override void OnInit()
        {
            base.OnInit();
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            // The menu list is refreshed first because UpdateHuiWalletMenu reads it straight
            // afterwards.
            ViewModelLocator.Common.UpdateMainMenuList();
            IsShowHuiWallet = UpdateHuiWalletMenu();
            // DealerLoginViewModel sets Header "102112" when a successful login returns that code.
            // A plain navigation passes a null context, which the null-conditional turns into a
            // skipped check.
            if (DeliverContext?.Header == "102112")
            {
                // ContinueWith runs off the UI thread, so the password popup is opened through
                // InvokeOnUI.
                DialogService.ShowMessageOkCancel(DeliverContext.Info.ToString(), "提示", "确认", "取消").ContinueWith(result =>
                {
                    if (result.Result)
                    {
                        CommonHelper.InvokeOnUI(() =>
                        {
                            var task = DialogService.ShowPopPage("ModifyPwdPage", DialogType.OkCancle,
                                new DeliverModel
                                {
                                    DiaLogService = DialogService
                                },
                                true, "确定", "取消", true);
                            task.ContinueWith(arg =>
                            {
                                if (arg.Result)
                                {
                                    CommonHelper.InvokeOnUI(() =>
                                    {
                                        // Only a confirmed password change reaches here. The login
                                        // window is opened with Consts.Deliver_PwdModify as its
                                        // info before the home window is closed.
                                        WindowNaviService.Current.Navigate(Enum.GetName(typeof(NaviWindow), NaviWindow.LoginWindow), new DeliverModel()
                                        {
                                            Info = Consts.Deliver_PwdModify
                                        }, false, false);
                                        WindowNaviService.Current.CloseOnly(Enum.GetName(typeof(NaviWindow), NaviWindow.HomeWindow), true);
                                    });
                                }
                            });
                        });
                    }
                });
            }
            // 首先加载主页
            GoHomeCmd.Execute(null);

            //供货者首页
            if (IsInDesignMode)
                SeletedSubMenu =
                    ViewModelLocator.Common.MenuList.First().Items[0];
            // 启动跑马灯服务
            RunningManager.Current.Start(DialogService);
            //check license
            if (!BaseManager.CheckQualipassed)
                DialogService.ShowMessageOkCancel(@"请提交您的供货者资质声明，是否现在填写？", "添加资质声明", "确定", "以后添加").ContinueWith(t =>
                {
                    if (t.Result)
                        CommonHelper.InvokeOnUI(() =>
                        {
                            DialogService.ShowPopPage("LicenseInfoPage", DialogType.OkCancle,
                                new DeliverModel
                                {
                                    DiaLogService = DialogService,
                                    Info = null
                                }, true, "确定", "取消", true).ContinueWith(result =>
                            {
                                // The quality status is re-checked whether the declaration popup
                                // was confirmed or cancelled; only a confirmed submit shows the
                                // success message.
                                StartupManager.CheckQuality(true);
                                if (result.Result)
                                {
                                    CommonHelper.InvokeOnUI(() =>
                                    {
                                        DialogService.ShowMessage("提交成功！", "提示");
                                    });
                                }
                            });
                        });
                });
        }

        /// <summary>
        /// Returns true only for a dealer whose menu list has a "_huiwallet" menu containing an
        /// item named "惠钱包" with AccessEnable set. A null list, a missing menu or a missing item
        /// all yield false.
        /// </summary>
        private bool UpdateHuiWalletMenu()
        {
            if (IsDealer && ViewModelLocator.Common.MenuList != null)
            {
                return ViewModelLocator.Common.MenuList.FirstOrDefault(m => m.Id == "_huiwallet")?.Items.FirstOrDefault(s => s.Name == "惠钱包")?.AccessEnable ?? false;
            }
            return false;
        }
    }
}

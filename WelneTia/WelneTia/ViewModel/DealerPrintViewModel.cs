/*
 * Overrides two print-screen hooks: a qualification prompt that reports its outcome back to the
 * caller, and a toggle for the dealer declaration on the current print template.
 */
using System;
using System.Windows;
using WelneTia.Logic.Manager;
using QuavoTor.Common.Utility;
using QuavoTor.Model.Bindable;
using QuavoTor.Service.Diaglog;
using QuavoTor.ViewModel;

namespace WelneTia.ViewModel
{
    public class DealerPrintViewModel : PrintViewModel
    {
        /// <summary>
        /// checkResultAction gets false when the user chooses to add the declaration later,
        /// otherwise the result of the declaration popup. The popup result is reported on the UI
        /// thread; the postponed case is reported from the dialog continuation.
        /// </summary>
        protected override void CheckQualipassed(Action<bool> checkResultAction)
        {
            DialogService.ShowMessageOkCancel(@"请提交您的供货者资质声明，是否现在填写？", "添加资质声明", "确定", "以后添加").ContinueWith(t =>
            {
                if (t.Result)
                    CommonHelper.InvokeOnUI(() =>
                    {
                        var task = DialogService.ShowPopPage("LicenseInfoPage", DialogType.OkCancle,
                            new DeliverModel
                            {
                                DiaLogService = DialogService,
                                Info = null
                            }, true, "确定", "取消", true);
                        task.ContinueWith(result =>
                        {
                            // Quality status is re-checked whether the popup was confirmed or
                            // cancelled.
                            StartupManager.CheckQuality(true);
                            CommonHelper.InvokeOnUI(() =>
                            {
                                if (result.Result)
                                {
                                    DialogService.ShowMessage("提交成功！", "提示");
                                }
                                checkResultAction?.Invoke(result.Result);
                            });
                        });
                    });
                else
                {
                    checkResultAction?.Invoke(false);
                }
            });
        }

        protected override void ResetDealerDeclaration(bool isVisble)
        {
            // Nothing happens when the requested visibility already matches the template, so there
            // is no save and no re-render. Otherwise IsLoaded is cleared, then the flag, the saved
            // "HasDealerDeclaration" setting ("True" or "False") and the re-render run together on
            // the UI thread.
            if (isVisble != CurrentTemplate.IsHasDealerDeclaration)
            {
                IsLoaded = false;
                CommonHelper.InvokeOnUI(() =>
                {
                    CurrentTemplate.IsHasDealerDeclaration = isVisble;
                    CommonHelper.SaveConfigToFile("HasDealerDeclaration", isVisble.ToString());

                    PrintRender.Render();
                });
            }
            
        }
    }
}

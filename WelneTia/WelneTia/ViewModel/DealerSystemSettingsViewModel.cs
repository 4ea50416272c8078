/*
 * Extends the shared system settings page with a minimum order amount editor, a license detail
 * upload, fixed about-us text and a background cookie clear for the embedded CefSharp browser.
 * OnLoaded turns off the my-info and minimum amount flags for warehouse accounts, then fetches the
 * current amount by calling StartupManager.UpdateMinOrderAmount with null. Setting MinOrderAmount
 * compares the text with the last server result kept in _r988minOrderAmout and, when they differ,
 * sends it through UpdateMinAmount. That callback writes the server's value, or the previous one,
 * back into MinOrderAmount.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Microsoft.Win32;
using Newtonsoft.Json;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using QuavoTor.Logic.Manager;
using QuavoTor.Global.Extension;
using QuavoTor.Service.Diaglog;
using Newtonsoft.Json.Linq;
using System.Windows.Media.Animation;
using System.Security.AccessControl;
using QuavoTor.Service.Navigation;
using QuavoTor.ViewModel;
using QuavoTor.Model;
using QuavoTor.Model.Bindable;
using QuavoTor.Common.Logging;
using CefSharp;
using WelneTia.Model.Contract;
using WelneTia.Logic.Manager;

namespace WelneTia.ViewModel
{
    public class DealerSystemSettingsViewModel : SystemSettingsViewModel
    {
        private string _minOrderAmount; //最小起订金额
        /// <summary>
        /// Last amount returned by the server; the MinOrderAmount setter compares against it, so
        /// values written back from callbacks do not start another update.
        /// </summary>
        private R988MinOrderAmount _r988minOrderAmout;
        private RelayCommand _uploadMyInfoCmd;
        public DealerSystemSettingsViewModel()
        {
            // Overwritten in OnLoaded according to whether the account is a warehouse.
            IsShowMyInfo = true;
        }
        public RelayCommand UploadMyInfoCmd
        {
            get
            {
                return _uploadMyInfoCmd ?? (_uploadMyInfoCmd = new RelayCommand(() =>
                {
                    // Only a confirmed dialog (true) calls CheckQuality(true); a cancel does
                    // nothing. The success message follows the call directly.
                    DialogService.ShowPopPage("LicenseInfoPage", QuavoTor.Service.Diaglog.DialogType.OkCancle,
                    new DeliverModel() { DiaLogService = DialogService }, true, "确定", "取消", true)
                    .ContinueOnUI(result =>
                    {
                        if (result)
                        {
                            StartupManager.CheckQuality(true);   //提交授权资质
                            DialogService.ShowMessage("提交成功！", "提示");
                        }
                    });
                }));
            }
        }
        public string MinOrderAmount
        {
            get { return _minOrderAmount; }
            set
            {
                // Set runs first, so the comparison sees the new value. Trace: stored "100", user
                // enters "150", the values differ and UpdateMinAmount runs; on success the setter
                // receives "150", now equal to the stored value, so no second request is sent.
                Set(() => MinOrderAmount, ref _minOrderAmount, value);
                //判断金额是否已经更改过，只有经销商才有
                if (_r988minOrderAmout?.minOrderAmount != MinOrderAmount)
                {
                    UpdateMinAmount();
                }
            }
        }
        protected override void OnLoaded()
        {
            base.OnLoaded();
            IsShowMyInfo = IsShowMinOrderAmount = !QuavoTor.Logic.Manager.BaseManager.IsWarehouse;
            // Passing null fetches the current amount rather than changing it.
            StartupManager.UpdateMinOrderAmount(null, (succ, msg, result) =>
            {
                if (succ)
                {
                    // Stored before MinOrderAmount is assigned, so the setter finds both values
                    // equal and sends no update for the loaded value.
                    _r988minOrderAmout = result;
                    MinOrderAmount = result.minOrderAmount;
                }
            });
        }
        /// <summary>
        /// Empty text, or text that double.TryParse cannot read under the current culture (e.g.
        /// "12a"), only shows a message and leaves the typed text in place. A valid entry is sent
        /// as the original string, not the parsed number.
        /// </summary>
        public override void UpdateMinAmount()
        {
            if (!string.IsNullOrEmpty(MinOrderAmount))
            {
                double outV;
                if (double.TryParse(MinOrderAmount, out outV))
                {
                    StartupManager.UpdateMinOrderAmount(MinOrderAmount, (succ, msg, result) =>
                    {
                        if (succ)
                        {
                            _r988minOrderAmout = result;
                            MinOrderAmount = result.minOrderAmount;
                            DialogService.ShowMessage("修改最小起订金额成功！", "提示");
                        }
                        else
                        {
                            // Restores the last server value; with none stored it becomes null,
                            // which equals the null stored value, so no request follows.
                            MinOrderAmount = _r988minOrderAmout?.minOrderAmount;
                            DialogService.ShowMessage(msg, "提示");
                        }
                    });
                }
                else
                {
                    DialogService.ShowMessage("请输入正确的金额！", "提示");
                }
            }
            else
            {
                DialogService.ShowMessage("请输入正确的金额！", "提示");
            }
        }        

        /// <summary>
        /// Replaces AboutUs with a new model holding four fixed title and content pairs.
        /// </summary>
        protected override void LoadAboutUs()
        {
            AboutUs = new AboutUsModel();
            AboutUs.Title1 = "惠下单介绍";
            AboutUs.Title2 = "品牌商支持";
            AboutUs.Title3 = "经销商热捧";
            AboutUs.Title4 = "丰富多彩的营销推广";
            AboutUs.Content1 = "惠下单是一个面向终端零售门店的手机订货App。采用颠覆传统的操作模式，由终端门店自主订货下单。惠下单可以节省业务人员拜访的工作负荷，有效提高服务价值和服务质量；同时为品牌和经销商增加客户网络、提高渠道覆盖效率和市场可控水平。";
            AboutUs.Content2 = "众多一线快消品牌对惠下单业务在渠道战略方面所带来帮助给予了高度肯定，并对惠下单未来的发展提出了极具价值的意见和思考。";
            AboutUs.Content3 = "惠下单凭借全新的业务模式一改传统快消行业的诸多弊端，得到了地区经销商们的大力支持。在不断提升运营水平和服务质量的同时，惠下单所独具的互联网基因也帮助经销商们实现深度转型。";
            AboutUs.Content4 = "门店用户踊跃参与惠下单打造的各类有奖活动，与惠下单保持密切互动。惠下单始终坚持“为门店带来真正的实惠”，将以不断档的促销和有奖活动持续回馈老用户。";
        }

        /// <summary>
        /// Starts the deletion on a background task and returns true at once, before any cookie is
        /// removed. Exceptions, including the AggregateException from Wait, are logged inside the
        /// task and not rethrown.
        /// </summary>
        protected override bool ClearCefCookie()
        {
            Task.Factory.StartNew(() =>
            {
                try
                {
                    // When the browser runtime is not initialized, the method skips the cookie
                    // manager entirely.
                    if (Cef.IsInitialized)
                    {
                        Logger.LogInfo("ClearCefCookie begin");
                        var cookieManager = Cef.GetGlobalCookieManager();
                        cookieManager.DeleteCookiesAsync().Wait();
                        Logger.LogInfo("ClearCefCookie end");
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogException("ClearCefCookie error:", ex);
                }
            });

            return true;
        }
    }
}

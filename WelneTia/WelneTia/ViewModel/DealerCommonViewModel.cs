/*
 * Dealer version of the shared common view model. The locator registers it under CommonViewModel,
 * and other code reaches it through ViewModelLocator.Common. It keeps the order menu's per-status
 * hint counts up to date: UpdateOrderStatus writes "(n)" hints from the server's order overview
 * and, when IsBRATENEX is set, from distributor counts, while ResetOrderSatus clears one status's
 * hint and reports that status through an API client. It also reloads access rights and then
 * reopens the current submenu. It opens the all-orders page or the chat popup on the UI thread.
 * Menus are found in HomeInnerPageService.MenuList by the Id "_ddgl" and by each submenu's Param
 * or Page.
 */
using System;
using System.Linq;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

using WelneTia.Logic.ApiClient;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using WelneTia.Model.Contract;
using WelneTia.View.Pages;
using WelneTia.ViewModel.Pages;

using QuavoTor;

using QuavoTor.Common;
using QuavoTor.Common.Logging;
using QuavoTor.Common.Utility;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Bindable;
using QuavoTor.Module.IM;
using QuavoTor.Module.IM.Contact;
using QuavoTor.Module.IM.Msg;
using QuavoTor.View;
using QuavoTor.ViewModel;

namespace WelneTia.ViewModel {
    public class DealerCommonViewModel : QuavoTor.ViewModel.CommonViewModel
    {
        /// <summary>
        /// Created on the first read of LoadAccessCodeCmd and reused on every later read.
        /// </summary>
        private RelayCommand _loadAccessCodeCmd;

        public DealerCommonViewModel()
        {
        }

        /// <summary>
        /// 重新加载权限
        /// </summary>
        public RelayCommand LoadAccessCodeCmd
        {
            get
            {
                return _loadAccessCodeCmd ??
                          (_loadAccessCodeCmd = new RelayCommand(() =>
                          {
                              StartupManager.LoadAccessRights(true, isSuc =>
                              {
                                  // The current submenu is read before UpdateMainMenuList rebuilds
                                  // the menus, so the same page can be reopened afterwards by its
                                  // Key, with its Param passed on as Info.
                                  var oldMenu = HomeInnerPageService.CurrentSubMenu;

                                  UpdateMainMenuList();
                                  HomeInnerPageService.NavigateBy(oldMenu.Key, new DeliverModel() { Key = oldMenu.Key, Info = oldMenu.Param });
                              });
                          }));
            }
        }

        /// <summary>
        /// 更新订单的订单状态新的数量
        /// </summary>
        public void UpdateOrderStatus(MainMenu orderMenu)
        {
            // A null argument falls back to the menu whose Id is "_ddgl", the same menu that
            // ResetOrderSatus searches.
            if (orderMenu == null)
            {
                orderMenu = HomeInnerPageService.MenuList.FirstOrDefault(m => m.Id == "_ddgl");
            }

            // Hints change only inside this first callback; the second argument is passed as null.
            OrderManager.GetOrderOverview(success =>
            {
                if (success.subtotal?.Count() > 0)
                {
                    foreach (var st in success.subtotal)
                    {
                        // Each subtotal is matched to a submenu whose Param equals its status.
                        // Status "0" is skipped, so that submenu's hint is never set here.
                        var targetMenu = orderMenu.Items?.FirstOrDefault(i => i.Param == st.status);
                        if (targetMenu != null && st.status != "0")
                        {
                            // A cntnew of "3" gives the hint "(3)"; null, empty or "0" clears the
                            // hint.
                            if (!string.IsNullOrEmpty(st.cntnew) && st.cntnew != "0")
                            {
                                targetMenu.HintMsg = "(" + st.cntnew + ")";
                            }
                            else
                            {
                                targetMenu.HintMsg = string.Empty;
                            }
                        }
                    }
                }
            }, null);

            // 查询有没有未处理的配送单
            if (BaseManager.IsBRATENEX)
            {
                // Restock and return counts are only fetched when IsBRATENEX is set; otherwise those
                // submenus keep whatever hint they already had.
                DistributorManager.GetDistributorCount((isSuc, errorMsg, result) =>
                {
                    if (isSuc)
                    {
                        // When isSuc is false, neither hint changes. An inputOrderCount of 5 shows
                        // "(5)" on the restock submenu and 0 clears it; the return submenu follows
                        // outputOrderCount the same way.
                        var menuR = orderMenu.Items?.FirstOrDefault(i => i.Page == "DistributorRestockPage");
                        if (menuR != null && result.inputOrderCount != 0)
                        {
                            menuR.HintMsg = "(" + result.inputOrderCount + ")";
                        }
                        else if (menuR != null)
                        {
                            menuR.HintMsg = String.Empty;
                        }

                        var menuW = orderMenu.Items?.FirstOrDefault(i => i.Page == "DistributorReturnPage");
                        if (menuW != null && result.outputOrderCount != 0)
                        {
                            menuW.HintMsg = "(" + result.outputOrderCount + ")";
                        }
                        else if (menuW != null)
                        {
                            menuW.HintMsg = String.Empty;
                        }
                    }
                });
            }
        }

        public void ResetOrderSatus(string orderStatus)
        {
            try
            {
                // If the "_ddgl" menu is missing, or orderStatus is not an integer, the exception
                // is caught below and logged, not rethrown.
                var targetMenu = HomeInnerPageService.MenuList.FirstOrDefault(m => m.Id == "_ddgl").Items.FirstOrDefault(i => i.Param == orderStatus);
                if (targetMenu != null)
                {
                    targetMenu.HintMsg = string.Empty;

                    // The hint is cleared before the status is parsed, so a matching but
                    // non-integer status still empties it. ExecuteAsync is not awaited, so this
                    // method returns without waiting for the request.
                    new W731QueryOrderApiClient() { Status = int.Parse(orderStatus) }.ExecuteAsync();
                }
            }
            catch (Exception e)
            {
                Logger.Log(LogType.Exception, "Exception @ResetOrderSatus", e);
            }
        }

        /// <summary>
        /// 订单详情页面，点击去看全部订单
        /// </summary>
        public void ToAllOrderPage()
        {
            CommonHelper.InvokeOnUI(() =>
            {
                var f = new ShowOrderFilterModel();

                // The filter uses the orderStatus dictionary entry with Key "0". Item2 of
                // FindMenu's result is the navigation target for the "OrderSpecialPage-0" menu.
                var dt = BaseManager.GetCommonDict("orderStatus");
                f.OrderStatus = dt.Where(p => p.Key == "0").FirstOrDefault();
                var navi = ViewModelLocator.Common.HomeInnerPageService.FindMenu("OrderSpecialPage-0");
                ViewModelLocator.Common.HomeInnerPageService.Navigate(navi.Item2, new DeliverModel()
                {
                    Info = f,
                    DiaLogService = HomeInnerPageService.GetDialogService()
                });
            });
        }

        /// <summary>
        /// 订单详情页面，点击即时通讯按钮
        /// </summary>
        public void ToHIM(BaseContact contact, OrderData himOrder)
        {
            CommonHelper.InvokeOnUI(() => 
            {
                // The contact and the order both travel in one DeliverHIMModel; the order goes in
                // as Info.
                HIMClient.Instance.DialogService.ShowSlidePopPage("HIM_HIMChatPage", QuavoTor.Service.Diaglog.DialogType.None, new DeliverHIMModel() 
                { 
                    HIMContact = contact,
                    Info = himOrder,
                    DiaLogService = DialogService
                }, forceNew: false);
            });
        }
    }
}

/*
 * Opens print previews for many kinds of documents. Each public method wraps its input in a print
 * source together with an optional completion callback; the input is order ids, a prepared list,
 * or JSON deserialized into a typed payload. It then puts that source in a DeliverModel with a
 * preview header and the dialog service of the home inner page, and hands it to OpenPrintViews.
 * OpenPrintViews checks the local print service and printer before navigating to the PrintWindow
 * view; if the service is off, it first asks the user whether to start it. PrintOfflineOrderNew
 * repeats those checks inline but sends raw JSON and a template key to the PrintPreview view.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using WelneTia.Model.Bindable;
using WelneTia.Model.Contract;
using WelneTia.Model.Contract.JXC;
using WelneTia.Model.Print;
using WelneTia.ViewModel;
using QuavoTor.Common.Logging;
using QuavoTor.Common.Serializer;
using QuavoTor.Common.Utility;
using QuavoTor.Model.Bindable;
using QuavoTor.Service.Diaglog;
using QuavoTor.Service.Navigation;
using QuavoTor.Service.Printer;
// 公共视图模型（主页内页导航）由 QuavoTor 的定位器给出，与经销商定位器的 Common 是同一个
using ViewModelLocator = QuavoTor.ViewModel.ViewModelLocator;

namespace WelneTia.Logic.Manager
{
    /// <summary>
    /// 打印管理
    /// </summary>
    public class PrintManager
    {

        #region 在线单据打印
        /// <summary>
        /// Shared gate for every DeliverModel-based print: navigation happens only when the print
        /// service is on and a printer exists; otherwise the user gets a prompt or a message. The
        /// direct Navigate call below runs on whatever thread calls this method, which is why most
        /// callers wrap it in CommonHelper.InvokeOnUI; the three online-order methods call it
        /// directly.
        /// </summary>
        private static void OpenPrintViews(DeliverModel model)
        {
            if (!LocalPrinter.ServiceIsOn)
            {
                // If DiaLogService is null, the null-conditional skips the whole chain including
                // ContinueWith, so the method returns with no prompt and no navigation. Otherwise
                // the user's answer arrives later as the task's bool Result.
                model.DiaLogService?.ShowMessageOkCancel("系统打印机服务已被禁用，是否开启？", "提示","确认","取消")
                    .ContinueWith(task =>
                    {
                        // When Result is false nothing else happens, so the service stays off and
                        // no preview opens.
                        if (task.Result)
                        {
                            // Starting the service is not enough on its own: the preview opens
                            // only if IsExist then also reports a printer.
                            LocalPrinter.StartPrintService();
                            //在检查下打印机是否可用
                            if (LocalPrinter.IsExist)
                            {
                                // The continuation is not guaranteed to run on the UI thread, so
                                // the navigation is marshalled back to it.
                                CommonHelper.InvokeOnUI(() =>
                                {
                                    WindowNaviService.Current.Navigate("PrintWindow", model);
                            });
                            }
                            else
                            {
                                model.DiaLogService?.ShowMessage("找不到可用的打印机！", "提示");
                            }
                        }
                    });
                // Return at once so the checks below don't run while the prompt is still open; the
                // prompt's continuation decides everything from here.
                return;
            }
            // Service already running: open the preview straight away if a printer exists,
            // otherwise show only the no-printer message.
            if (LocalPrinter.IsExist)
            {
                WindowNaviService.Current.Navigate("PrintWindow", model);
            }
            else
            {
                model.DiaLogService?.ShowMessage("找不到可用的打印机！", "提示");

            }
        }

        /// <summary>
        /// 打印在线订单
        /// </summary>
        /// <param name="orderIds">订单ID,逗号分割</param>
        /// <param name="load">点击确显是的回调，并返回打印需要的数据及耗材的信息</param>
        public static void PrintOnlineOrder(string orderIds, BasePrintSource.OnPrintComplatedDelegate load = null)
        {
            // This method does not split or check orderIds; an empty or null value is passed on as
            // given. load is only stored on the source, and nothing in this class calls it.
            var printOrder = new OrderPrintSource()
            {
                OnPrintComplated = load,
                OrderIds = orderIds
            };
            // If GetDialogService returns null, OpenPrintViews can neither prompt while the
            // service is off nor report a missing printer, so nothing visible happens in those
            // cases.
            var deliverModel = new DeliverModel
            {
                Info = printOrder,
                Header = "打印预览-订单",
                DiaLogService = ViewModelLocator.Common.HomeInnerPageService.GetDialogService()
            };
            // Called on the caller's thread with no InvokeOnUI, unlike the JSON- and list-based
            // methods below.
            OpenPrintViews(deliverModel);

        }

        /// <summary>
        /// 打印调转单
        /// </summary>
        /// <param name="orderIds">订单ID,逗号分割</param>
        /// <param name="load">点击确显是的回调，并返回打印需要的数据及耗材的信息</param>
        public static void PrintTranferOrder(string orderIds, BasePrintSource.OnPrintComplatedDelegate load = null)
        {
            // Same flow as PrintOnlineOrder, with a transfer-order print source and its own
            // header.
            var printData = new TranferOrderPrintSource
            {
                OnPrintComplated = load,
                OrderIds = orderIds
            };
            var deliverModel = new DeliverModel
            {
                Info = printData,
                Header = "打印预览-调转单",
                DiaLogService = ViewModelLocator.Common.HomeInnerPageService.GetDialogService()
            };
            OpenPrintViews(deliverModel);

        }

        /// <summary>
        /// 打印订单汇总
        /// </summary>
        /// <param name="orderIds">订单ID,逗号分割</param>
        /// <param name="orderList">带有订单详情的DataList</param>
        /// <param name="load">点击确显是的回调，并返回打印需要的数据及耗材的信息</param>
        public static void PrintOrderSummary(string orderIds, List<R917> orderList, BasePrintSource.OnPrintComplatedDelegate load = null, PrintSummaryType printSummaryType = PrintSummaryType.None)
        {
            // Unlike the single-order print, the summary carries both the ids and the already
            // loaded orderList, plus the summary type, which is None when callers omit it.
            var printOrder = new OrderSummaryPrintSource()
            {
                OnPrintComplated = load,
                OrderIds = orderIds,
                orderList=orderList,
                SummaryType= printSummaryType,
            };
            var deliverModel = new DeliverModel
            {
                Info = printOrder,
                Header = "打印预览-订单汇总",
                DiaLogService = ViewModelLocator.Common.HomeInnerPageService.GetDialogService()
            };
            OpenPrintViews(deliverModel);

        }


        #endregion
        #region 线下单据打印
        /// <summary>
        /// 打印线下单据
        /// </summary>
        /// <param name="jsonData"></param>
        /// <param name="load"></param>
        public static void PrintOfflineOrder(string jsonData,BasePrintSource.OnPrintComplatedDelegate load = null)
        {
            // Deserialization runs on the calling thread before any UI work. Only orderList is
            // filled and OrderIds is left unset, the reverse of PrintOnlineOrder, which sets only
            // OrderIds.
            var printOrder = new OrderPrintSource()
            {
                OnPrintComplated = load,
                orderList = JsonNetSerializer.Deserialize<List<R917>>(jsonData)
            };
            // The model is built and OpenPrintViews is called on the UI thread, because that
            // method may call Navigate directly.
            CommonHelper.InvokeOnUI(() =>
            {
                var deliverModel = new DeliverModel
                {
                    Info = printOrder,
                    Header = "打印预览-线下订单",
                    DiaLogService = ViewModelLocator.Common.HomeInnerPageService.GetDialogService()
                };
                OpenPrintViews(deliverModel);
            });

        }

        /// <summary>
        /// 打印线下单据(新版接口)
        /// </summary>
        /// <param name="jsonData"></param>
        /// <param name="ComplatedAction">选择确定或取消的动作</param>
        public static void PrintOfflineOrderNew(string jsonData, string template, Action<bool> ComplatedAction = null)
        {
            // Does not use OpenPrintViews: it needs a different model type, a different target
            // view and an Action<bool> callback instead of the print-source delegate, so the
            // service and printer checks are repeated here.
            CommonHelper.InvokeOnUI(() =>
            {
                // jsonData is passed on unparsed, with template as Key, whereas the other offline
                // methods deserialize before building their model.
                var deliverModel = new DeliverPrintDocumentModel()
                {
                    Key = template, 
                    Info = jsonData,
                };
                deliverModel.Header = "打印预览-线下订单";
                deliverModel.OnPrintComplated = ComplatedAction;
                // Fetched inside the UI-thread lambda. If it is null, the prompts are skipped and,
                // while the service is off, nothing opens.
                var winService = ViewModelLocator.Common.HomeInnerPageService.GetDialogService();
                if (!LocalPrinter.ServiceIsOn)
                {
                    winService?.ShowMessageOkCancel("系统打印机服务已被禁用，是否开启？", "提示", "确认", "取消")
                        .ContinueWith(task =>
                        {
                            if (task.Result)
                            {
                                LocalPrinter.StartPrintService();
                                //在检查下打印机是否可用
                                if (LocalPrinter.IsExist)
                                {
                                    // Back to the UI thread, since this code runs in the dialog
                                    // task's continuation.
                                    CommonHelper.InvokeOnUI(() =>
                                    {
                                        WindowNaviService.Current.Navigate("PrintPreview", deliverModel);
                                    });
                                }
                                else
                                {
                                    winService?.ShowMessage("找不到可用的打印机！", "提示");
                                }
                            }
                        });
                    return;
                }
                if (LocalPrinter.IsExist)
                {
                    // Targets PrintPreview, not the PrintWindow view that OpenPrintViews opens.
                    WindowNaviService.Current.Navigate("PrintPreview", deliverModel);
                }
                else
                {
                    winService?.ShowMessage("找不到可用的打印机！", "提示");

                }
            });

        }

        #endregion

        /// <summary>
        /// 打印回库单
        /// </summary>
        /// <param name="jsonData"></param>
        /// <param name="printComplated"></param>
        public static void PrintBackInventory(string jsonData, BasePrintSource.OnPrintComplatedDelegate printComplated=null)
        {
            var backMoney = new BackInventoryPrintSource();
            // The JSON is deserialized before the switch to the UI thread, so PrintData is already
            // set when the preview opens.
            backMoney.PrintData = JsonNetSerializer.Deserialize<R_BackInventoryOrder>(jsonData);
            backMoney.OnPrintComplated = printComplated;
            CommonHelper.InvokeOnUI(() =>
            {
                var deliverModel = new DeliverModel
                {
                    Info = backMoney,
                    Header = "打印预览-回库单",
                    DiaLogService = ViewModelLocator.Common.HomeInnerPageService.GetDialogService()
                };
                OpenPrintViews(deliverModel);
            });
        }

        /// <summary>
        /// 打印回款单
        /// </summary>
        /// <param name="jsonData"></param>
        /// <param name="printComplated"></param>
        public static void PrintBackMoney(string templateType,string jsonData, BasePrintSource.OnPrintComplatedDelegate printComplated)
        {
            // printComplated has no default here, unlike the other print methods, so every caller
            // must pass an argument (null still compiles).
            var backMoney = new BackMoneyPrintSource();
            backMoney.OnPrintComplated = printComplated;
            // templateType is copied as given into TempalteType; this method does not check it.
            backMoney.TempalteType = templateType;
            backMoney.PrintData = JsonNetSerializer.Deserialize<R_BackMoneyOrder>(jsonData);
            CommonHelper.InvokeOnUI(() =>
            {
                var deliverModel = new DeliverModel
                {
                    Info = backMoney,
                    Header = "打印预览-回款单",
                    DiaLogService = ViewModelLocator.Common.HomeInnerPageService.GetDialogService()
                };
                OpenPrintViews(deliverModel);
            });
        }

        /// <summary>
        /// 打印出库单
        /// </summary>
        /// <param name="jsonData"></param>
        /// <param name="printComplated"></param>
        public static void PrintDeliveryOrder(string jsonData, BasePrintSource.OnPrintComplatedDelegate printComplated = null)
        {
            // Same pattern as the other JSON-based prints: deserialize on the calling thread into
            // the typed payload, then build the model and open the preview on the UI thread.
            var printOrder = new DeliveryOrderPrintSource()
            {
                OnPrintComplated = printComplated,
                PrintData = JsonNetSerializer.Deserialize<R_DeliveryOrder>(jsonData),
            };
            CommonHelper.InvokeOnUI(() =>
            {
                var deliverModel = new DeliverModel
                {
                    Info = printOrder,
                    Header = "打印预览-出库单",
                    DiaLogService = ViewModelLocator.Common.HomeInnerPageService.GetDialogService()
                };
                OpenPrintViews(deliverModel);
            });
        }

        /// <summary>
        /// 打印库存列表
        /// </summary>
        /// <param name="jsonData"></param>
        public static void PrintInventoryList(string jsonData )
        {
            // The inventory list takes no completion callback; its print source is created without
            // one.
            var printOrder = new InventoryListPrintSource()
            {
                PrintData= JsonNetSerializer.Deserialize<R_InventoryList>(jsonData),   
            };
            CommonHelper.InvokeOnUI(() =>
            {
                var deliverModel = new DeliverModel
                {
                    Info = printOrder,
                    Header = "打印预览-库存列表",
                    DiaLogService = ViewModelLocator.Common.HomeInnerPageService.GetDialogService()
                };
                OpenPrintViews(deliverModel);
            });
        }

        /// <summary>
        /// 打印惠订货配送清单
        /// </summary>
        /// <param name="orders"></param>
        /// <param name="load"></param>
        public static void PrintOrderMeetingDeliverOrder(List<OrderMeetingPrintModel> orders,BasePrintSource.OnPrintComplatedDelegate load = null)
        {
            // Takes a prepared list rather than JSON, so no deserialization comes before the
            // UI-thread hop.
            var printSource = new OrderMeetingDeliverPrintSource()
            {
                orderList = orders,
                OnPrintComplated = load
            };
            CommonHelper.InvokeOnUI(() =>
            {
                var deliverModel = new DeliverModel
                {
                    Info = printSource,
                    Header = "打印预览-惠订货订单",
                    DiaLogService = ViewModelLocator.Common.HomeInnerPageService.GetDialogService()
                };
                OpenPrintViews(deliverModel);
            });
        }

        /// <summary>
        /// 打印客户下单单据（CDC订货）
        /// </summary>
        /// <param name="orders"></param>
        /// <param name="load"></param>
        public static void PrintRestockOrder(List<ShowDistributorOrderModel> orders, BasePrintSource.OnPrintComplatedDelegate load = null)
        {
            // Same as PrintOrderMeetingDeliverOrder but for the restock source, whose list goes
            // into showList.
            var printSource = new CDCRestockPrintSource()
            {
                showList = orders,
                OnPrintComplated = load
            };
            CommonHelper.InvokeOnUI(() =>
            {
                var deliverModel = new DeliverModel
                {
                    Info = printSource,
                    Header = "打印预览-补货单",
                    DiaLogService = ViewModelLocator.Common.HomeInnerPageService.GetDialogService()
                };
                OpenPrintViews(deliverModel);
            });
        }
    }
}

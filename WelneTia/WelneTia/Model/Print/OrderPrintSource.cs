/*
 * Prints online orders. GetData loads the R917 records for OrderIds through OrderManager once,
 * caches them in orderList and turns each into a PrintOrderModel. After a real print, the order
 * IDs are reported as printed, and OnPrintComplated is raised with true only when that submission
 * succeeds. A template switch raises it with false straight away. In both cases the handler is
 * cleared after it fires, so it fires at most once.
 */
using System;
using System.Collections.Generic;
using WelneTia.Logic.Manager;
using WelneTia.Model.Contract;
using QuavoTor.Common.Utility;
using QuavoTor.Logic;
using QuavoTor.Logic.Manager;
using QuavoTor.Service.Printer;

namespace WelneTia.Model.Print
{
    /// <summary>
    /// 订单打印数据源
    /// </summary>
    public class OrderPrintSource : BasePrintSource
    {
        /// <summary>
        /// Passed unchanged to both the product load and the print-status submission.
        /// </summary>
        public string OrderIds { get; set; }

        /// <summary>
        /// 订单加载完毕的数据
        /// </summary>
        public List<R917> orderList { get; set; }

        /// <summary>
        /// 获取指定格式的数据源
        /// </summary>
        /// <returns></returns>
        public override void GetData(Action<bool, string, IList<BasePrintData>> successAction)
        {
            if (orderList == null)
            {
                // The first call loads from the server and caches the result, so later calls, such
                // as after switching templates, skip the request.
                OrderManager.GetOrderProductsNew(OrderIds, (IsSucessed, ErrorMsg, PrintOrderList) =>
                {
                    List<BasePrintData> list = null;
                    if (IsSucessed)
                    {
                        orderList = PrintOrderList;
                        list = LoadPrintData();
                    }
                    // On failure orderList stays null and the callback gets a null list with the
                    // manager's error text.
                    successAction?.Invoke(IsSucessed, ErrorMsg, list);

                });
            }
            else
            {
                successAction?.Invoke(true, "", LoadPrintData());
            }
        }

        private List<BasePrintData> LoadPrintData()
        {
            var printList = new List<BasePrintData>();
            foreach (R917 item in orderList)
            {
                PrintOrderModel print = new PrintOrderModel(item);
                printList.Add(print);

            }
            return printList;
        }

        /// <summary>
        /// 获取可选的打印模板列表
        /// </summary>
        /// <returns></returns>
        public override List<PrintTemplateModel> GetPrintTemplates()
        {
            return PrintTemplateManager.GetTemplateList("OnlineOrder");
        }

        public override bool GetIsHasDealerDeclaration()
        {
            bool hasDealerDeclaration = false;
            // A missing or unparsable setting leaves the flag false.
            bool.TryParse(CommonHelper.GetConfigFromFile("HasDealerDeclaration"), out hasDealerDeclaration);
            return hasDealerDeclaration;
        }
        public override bool GetIsHasHeader()
        {
            bool hasHeader = false;
            bool.TryParse(CommonHelper.GetConfigFromFile("HasHeader"), out hasHeader);
            return hasHeader;
        }

        public override bool GetSrInfoVisble()
        {
            // Salesperson info is always shown for orders.
            return true;
        }

        /// <summary>
        /// 打印完毕执行的动作
        /// </summary>
        /// <param name="isPrinted">true:正式打印 false:切换模板回调</param>
        public override void PrintComplate(bool isPrinted)
        {
            if (isPrinted)
            {
                SubmitPrintStatusChanges();
            }
            else
            {
                OnPrintComplated?.Invoke(false);
                // Clearing the handler after raising it stops a second raise.
                OnPrintComplated = null;
            }
        }

        /// <summary>
        /// 提交订单打印状态改变
        /// </summary>
        public void SubmitPrintStatusChanges()
        {
            // Only the success callback raises the handler. The failure callback is empty, so a
            // failed submission leaves OnPrintComplated attached and unraised.
            OrderManager.SubmitPrintStatusChanges(OrderIds,
                (result) =>
                {
                    OnPrintComplated?.Invoke(true);
                   OnPrintComplated = null;
                },
                failedMsg =>
                {
                });
        }
    }
}

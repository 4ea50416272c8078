/*
 * Builds order-summary printouts from R917 orders. If orderList is already filled it is used
 * directly; otherwise OrderManager.GetOrderProductsNew fetches the orders for OrderIds and the
 * result is stored in orderList for later calls. SummaryType picks the data layout, the template
 * key and the paging mode together, and only the Driver value changes any of them. IsPrinting
 * latches after the first successful print so that later completion calls are ignored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelneTia.Model.Contract;
using WelneTia.Model.Bindable;
using WelneTia.Logic.Manager;
using WelneTia.Model.Print;
using QuavoTor.Service.Printer;
using QuavoTor.Logic.Manager;
using QuavoTor.Service.Printer.Render;

namespace WelneTia.Model.Print
{
    public class OrderSummaryPrintSource : BasePrintSource
    {
        /// <summary>
        /// 所有打印订单集合
        /// </summary>
        public string OrderIds { get; set; }

        /// <summary>
        /// 所有打印订单集合
        /// </summary>
        public List<R917> orderList { get; set; }

        /// <summary>
        /// This becomes true after a successful print and is never reset here, so later
        /// PrintComplate calls return early.
        /// </summary>
        private bool IsPrinting { get; set; }

        public PrintSummaryType SummaryType { get; set; }

        public override void GetData(Action<bool, string, IList<BasePrintData>> successAction)
        {
            // A filled list skips the fetch. A null or empty list triggers the fetch.
            if (orderList != null && orderList.Count > 0)
            {
                successAction?.Invoke(true, "", LoadPrintData());
                return;
            }

            OrderManager.GetOrderProductsNew(OrderIds,
                 (IsSucessed, ErrorMsg, PrintOrderList) =>
                 {
                     // On a failed fetch the list stays null, and the callback gets the fetch's
                     // own flag and message.
                     List<BasePrintData> listPrintDatas = null;
                     if (IsSucessed)
                     {
                         orderList = PrintOrderList;
                         listPrintDatas = LoadPrintData();
                     }
                     successAction?.Invoke(IsSucessed, ErrorMsg, listPrintDatas);
                 });
        }

        private List<BasePrintData> LoadPrintData()
        {
            // Only Driver takes a different path. None and any other value produce a single
            // summary page holding every order.
            switch (SummaryType)
            {
                case PrintSummaryType.None:
                    break;
                case PrintSummaryType.Driver:
                    return LoadPrintDataByDriver();
                default:
                    break;
            }


            List<BasePrintData> listPrintDatas = new List<BasePrintData>();
            PrintOrderSummaryModel printData = new PrintOrderSummaryModel(orderList);
            listPrintDatas.Add(printData);
            return listPrintDatas;
        }

        private List<BasePrintData> LoadPrintDataByDriver()
        {
            List<BasePrintData> listPrintDatas = new List<BasePrintData>();
            // This first pass makes one page per non-empty deliverMan.
            foreach (var group in orderList.GroupBy(p => p.deliverMan))
            {
                if (!string.IsNullOrEmpty(group.Key))
                {
                    PrintOrderSummaryModel printData = new PrintOrderSummaryModel(group.ToList());
                    listPrintDatas.Add(printData);
                }
            }

            // The second pass makes one page per non-empty pstName, so an order with both names
            // appears on two pages.
            foreach (var group in orderList.GroupBy(p => p.pstName))
            {
                if (!string.IsNullOrEmpty(group.Key))
                {
                    PrintOrderSummaryModel printData = new PrintOrderSummaryModel(group.ToList());
                    listPrintDatas.Add(printData);
                }
            }

            // Take orders A (deliverMan "X"), B (pstName "Y") and C (neither name): they give
            // pages X, Y, and this last page holding C.
            var list = orderList.Where(p => string.IsNullOrEmpty(p.deliverMan) && string.IsNullOrEmpty(p.pstName));
            if (list != null && list.Count() > 0)
            {
                listPrintDatas.Add(new PrintOrderSummaryModel(list.ToList()));
            }
            return listPrintDatas;
        }

        public override List<PrintTemplateModel> GetPrintTemplates()
        {
            switch (SummaryType)
            {
                case PrintSummaryType.None:
                    break;
                case PrintSummaryType.Driver:
                    return PrintTemplateManager.GetTemplateList("OrderSummaryByDriver");
                default:
                    break;
            }
            return PrintTemplateManager.GetTemplateList("OrderSummary");
        }

        public override bool GetIsHasDealerDeclaration()
        {
            return false;
        }

        public override bool GetIsHasHeader()
        {
            return false;
        }

        /// <summary>
        /// 打印事件
        /// </summary>
        /// <param name="isPrinted"></param>
        public override void PrintComplate(bool isPrinted)
        {
            if (IsPrinting)
                return;
            // On success the handler gets true, is cleared, and IsPrinting is set. On failure it
            // gets false and is cleared, but IsPrinting stays unset.
            if (isPrinted)
            {
                OnPrintComplated?.Invoke(true);
                OnPrintComplated = null;
                IsPrinting = true;
            }
            else
            {
                OnPrintComplated?.Invoke(false);
                OnPrintComplated = null;
            }
        }

        /// <summary>
        /// Driver summaries print unpaged; every other type is paged.
        /// </summary>
        public override PrintPagingMode GetPagingMode()
        {
            switch (SummaryType)
            {
                case PrintSummaryType.None:
                    break;
                case PrintSummaryType.Driver:
                    return PrintPagingMode.UnPaging;
                default:
                    break;
            }
            return PrintPagingMode.Paging;
        }
    }
}

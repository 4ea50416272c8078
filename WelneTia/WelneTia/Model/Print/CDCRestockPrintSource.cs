/*
 * Groups the rows in showList by RestockData.DistributorName and builds one PrintCDCStockModel per
 * distributor. GetData produces these pages synchronously and always reports success. Templates
 * use the "CDCRestock" key, and a failed print notifies and then clears OnPrintComplated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using QuavoTor.Logic.Manager;
using WelneTia.Model.Print;
using QuavoTor.Service.Printer;

namespace WelneTia.Model.Print
{
    /// <summary>
    /// CDCRestock 打印源
    /// </summary>
    public class CDCRestockPrintSource : BasePrintSource
    {
        /// <summary>
        /// 所有打印订单集合
        /// </summary>
        public List<ShowDistributorOrderModel> showList { get; set; }

        public override void GetData(Action<bool, string, IList<BasePrintData>> successAction)
        {
            // The data is built inline and not wrapped in a try block, so a null showList makes
            // GroupBy throw out of this call.
            if (successAction != null)
                successAction(true, null, LoadPrintData());
        }

        private List<BasePrintData> LoadPrintData()
        {
            List<BasePrintData> listPrintDatas = new List<BasePrintData>();
            // Five rows spread over two distributors give two pages. GroupBy keeps the groups in
            // the order each distributor first appears.
            var group = showList.GroupBy(p => p.RestockData.DistributorName);
            foreach (var item in group)
            {
                PrintCDCStockModel printData = new PrintCDCStockModel(item);
                listPrintDatas.Add(printData);
            }
            return listPrintDatas;
        }

        public override List<PrintTemplateModel> GetPrintTemplates()
        {
            return PrintTemplateManager.GetTemplateList("CDCRestock");
        }

        /// <summary>
        /// 打印事件
        /// </summary>
        /// <param name="isPrinted"></param>
        public override void PrintComplate(bool isPrinted)
        {
            // A successful print goes to SubmitPrintStatusChanges instead of raising the handler
            // here.
            if (isPrinted)
            {
                SubmitPrintStatusChanges();
            }
            else
            {
                // On failure the handler gets false and is then cleared, so it fires at most once.
                OnPrintComplated?.Invoke(false);
                OnPrintComplated = null;
            }
        }

        public void SubmitPrintStatusChanges()
        {
        }
    }
}

/*
 * Print source for transfer orders. GetData asks WarehouseManager.GetPrintTranferOrderInfo for the
 * orders in OrderIds and wraps the returned data in a single TranferOrderPrintModel. Templates use
 * the "TranferOrder" key, SR info and dealer declaration are turned off, and PrintComplate does
 * nothing.
 */
using System;
using System.Collections.Generic;
using WelneTia.Logic.ApiClient;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using QuavoTor.Logic.Manager;
using QuavoTor.Service.Printer;

namespace WelneTia.Model.Print
{
    public class TranferOrderPrintSource : BasePrintSource
    {

        public string OrderIds { get; set; }

        public override void GetData(Action<bool, string, IList<BasePrintData>> successAction)
        {
            WarehouseManager.GetPrintTranferOrderInfo(OrderIds,
                result =>
                {
                    List<BasePrintData> listPrintDatas = new List<BasePrintData>();
                    // When GotData is false the list is empty rather than null, and the flag
                    // passed on is false along with the reply's subMessage.
                    if (result.GotData())
                    {
                        TranferOrderPrintModel printData = new TranferOrderPrintModel(result.data);
                        listPrintDatas.Add(printData);
                    }
                    // The success flag is GotData evaluated again on the same result.
                    successAction?.Invoke(result.GotData(), result.subMessage, listPrintDatas);
                });
        }

        public override List<PrintTemplateModel> GetPrintTemplates()
        {
            return PrintTemplateManager.GetTemplateList("TranferOrder");
        }

        public override bool GetSrInfoVisble()
        {
            return false;
        }

        public override bool GetIsHasDealerDeclaration()
        {
            return false;
        }

        /// <summary>
        /// 打印事件
        /// </summary>
        /// <param name="isPrinted"></param>
        public override void PrintComplate(bool isPrinted)
        {
        }
    }
}

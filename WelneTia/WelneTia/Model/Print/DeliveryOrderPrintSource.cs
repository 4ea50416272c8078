/*
 * Supplies delivery-note print data. GetData turns each row of PrintData into a
 * DeliveryOrderModel, GetPrintTemplates lists the DeliveryOrder templates, and PrintComplate
 * passes the print result on to OnPrintComplated.
 */
using System;
using System.Collections.Generic;
using WelneTia.Model.Contract.JXC;
using QuavoTor.Logic.Manager;
using QuavoTor.Service.Printer;

namespace WelneTia.Model.Print
{
    /// <summary>
    /// 送货单打印数据源
    /// </summary>
    public class DeliveryOrderPrintSource : BasePrintSource
    {
        public R_DeliveryOrder PrintData { get; set; }

        /// <summary>
        /// 获取指定格式的数据源
        /// </summary>
        /// <returns></returns>
        public override void GetData(Action<bool, string, IList<BasePrintData>> successAction)
        {
            var printList = new List<BasePrintData>();
            // With no PrintData the callback gets false, an error message and a null list rather
            // than an empty one.
            if (PrintData != null)
            {
                foreach (var item in PrintData.rows)
                {
                    printList.Add(new DeliveryOrderModel(item));
                }
                successAction?.Invoke(true, string.Empty, printList);
            }
            else
            {
                successAction?.Invoke(false, "未获取到打印数据！", null);
            }
        }

        /// <summary>
        /// 获取可选的打印模板列表
        /// </summary>
        /// <returns></returns>
        public override List<PrintTemplateModel> GetPrintTemplates()
        {
            return PrintTemplateManager.GetTemplateList("DeliveryOrder");
        }

        /// <summary>
        /// 打印完后的回调
        /// </summary>
        /// <param name="isPrinted">是否真的被执行打印</param>
        public override void PrintComplate(bool isPrinted)
        {
            // The handler is left attached, so a later completion raises it again.
            OnPrintComplated?.Invoke(isPrinted);
        }
    }
}

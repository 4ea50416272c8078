using System;
using System.Collections.Generic;
using WelneTia.Model.Contract.JXC;
using QuavoTor.Logic.Manager;
using QuavoTor.Service.Printer;

namespace WelneTia.Model.Print
{
    /// <summary>
    /// 进销存库存列表打印数据源
    /// </summary>
    public class InventoryListPrintSource : BasePrintSource
    {
        public R_InventoryList PrintData { get; set; }

        /// <summary>
        /// 获取指定格式的数据源
        /// </summary>
        /// <returns></returns>
        public override void GetData(Action<bool, string, IList<BasePrintData>> successAction)
        {
            var printList = new List<BasePrintData>();
            // Construction errors are caught and reported with success false. ex.Message is
            // passed as the message and the list stays empty.
            try
            {
                PrintInventoryListModel model = new PrintInventoryListModel(PrintData);
                printList.Add(model);
                successAction?.Invoke(true, string.Empty, printList);
            }
            catch (Exception ex)
            {
                successAction?.Invoke(false, ex.Message, printList);
            }
        }

        /// <summary>
        /// 获取可选的打印模板列表
        /// </summary>
        /// <returns></returns>
        public override List<PrintTemplateModel> GetPrintTemplates()
        {
            // The template list is keyed by "InventoryList".
            return PrintTemplateManager.GetTemplateList("InventoryList");
        }
    }
}

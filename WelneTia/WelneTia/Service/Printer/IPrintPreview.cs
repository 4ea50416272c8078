/*
 * Declares what a print preview relies on: a template list, a field mapping, data fetched
 * asynchronously through a callback, and print status submitted with separate success and failure
 * callbacks. PrintDataType separates order data from other data.
 */
using System;
using System.Collections.Generic;
using System.Printing;
using System.Windows.Documents;
using WelneTia.Model.Design;

namespace WelneTia.Service.Printer
{
    /// <summary>
    /// IPrintPreview
    /// </summary>
    public interface IPrintPreview
    {
        void GetData(Action<bool,string,PrintDataSource> successAction);//打印预览获取打印数据
        List<PrintTemplateModel> GetPrintTemplates();//获取模版列表
        IPrintFieldMapping GetFieldMapping();
        void SubmitPrintStatusChanges(Action<string> successAction, Action<string> onFailed);
    }

    public enum PrintDataType
    {
        Order,
        Other
    }
}

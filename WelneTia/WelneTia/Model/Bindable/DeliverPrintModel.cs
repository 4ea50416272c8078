/*
 * Passes the print template being edited to the template editor page.
 */
using QuavoTor.Model.Bindable;
using QuavoTor.Service.Printer.Custom;

namespace WelneTia.Model.Bindable
{
    /// <summary>
    /// 打印模板编辑参数
    /// </summary>
    public class DeliverPrintModel : DeliverModel
    {
        public CustomDataTable CurrentTemplate { get; set; }
    }
}

using System;
using QuavoTor.Model.Bindable;

namespace WelneTia.Model.Bindable
{
    /// <summary>
    /// 打印预览参数：Key为模板，Info为数据
    /// </summary>
    public class DeliverPrintDocumentModel : DeliverModel
    {
        /// <summary>
        /// 确认或取消打印后调用
        /// </summary>
        public Action<bool> OnPrintComplated { get; set; }
    }
}

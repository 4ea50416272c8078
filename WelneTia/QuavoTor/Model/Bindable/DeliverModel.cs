using QuavoTor.Service.Diaglog;

namespace QuavoTor.Model.Bindable
{
    /// <summary>
    /// 页面、窗口之间传递的参数
    /// </summary>
    public class DeliverModel
    {
        /// <summary>
        /// 参数标识（页面名、操作类型等）
        /// </summary>
        public string Key { get; set; } = "";

        /// <summary>
        /// 参数内容
        /// </summary>
        public object Info { get; set; }

        /// <summary>
        /// 标题
        /// </summary>
        public string Header { get; set; }

        /// <summary>
        /// 所在窗口的对话框服务
        /// </summary>
        public WindowDialogService DiaLogService { get; set; }
    }
}

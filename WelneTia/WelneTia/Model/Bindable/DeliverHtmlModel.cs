/*
 * Carries the web page address and the script event object handed to that page.
 */
using QuavoTor.Model.Bindable;
using WelneTia.Service.CefNotify;

namespace WelneTia.Model.Bindable
{
    /// <summary>
    /// 网页参数：地址与注册给网页的事件
    /// </summary>
    public class DeliverHtmlModel : DeliverModel
    {
        public string Url { get; set; }

        public BaseJsEvent JsEvent { get; set; }
    }
}

/*
 * Adds the chat contact to the DeliverModel page parameters when a chat is opened.
 */
using QuavoTor.Model.Bindable;
using QuavoTor.Module.IM.Contact;

namespace WelneTia.Model.Bindable
{
    /// <summary>
    /// 打开聊天：联系人与订单（Info）
    /// </summary>
    public class DeliverHIMModel : DeliverModel
    {
        public BaseContact HIMContact { get; set; }
    }
}

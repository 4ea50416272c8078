/*
 * Declares the handler signature that receives a chat message model together with a ChatClient.
 */
using WelneTia.Model.Bindable;

namespace WelneTia.Service.HuanXin
{
    public delegate void ReceivedEventHandler(ChatMsgModel msg, ChatClient client);
}

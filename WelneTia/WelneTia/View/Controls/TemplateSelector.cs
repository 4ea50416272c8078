/*
 * Chooses the WPF data template for each chat message from its direction and message type, out of
 * the templates assigned to this selector's properties. Received messages get the plain templates
 * and all other directions get the Send variants. Any other type falls back to DefaultTemplate.
 */
using System.Windows;
using System.Windows.Controls;
using WelneTia.Model.Bindable;

namespace WelneTia.View.Controls
{
    public class TemplateSelector : DataTemplateSelector
    {
        public DataTemplate DefaultTemplate { get; set; }
        public DataTemplate ImageSendTemplate { get; set; }
        public DataTemplate ImageTemplate { get; set; }
        public DataTemplate TextSendTemplate { get; set; }
        public DataTemplate TextTemplate { get; set; }
        public DataTemplate VoiceSendTemplate { get; set; }
        public DataTemplate VoiceTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Items must be ChatMsgModel: any other type, or null, throws here or on the next line
            // rather than falling back to DefaultTemplate.
            var chatmsg = (ChatMsgModel)item;
            var msgType = chatmsg.HxMsgType;

            // Only Receive is tested, so every other direction value takes the Send branch.
            if (chatmsg.Direction == MsgDirection.Receive)
            {
                switch (msgType)
                {
                    case MsgType.TEXT:
                        return TextTemplate;

                    case MsgType.IMAGE:
                        return ImageTemplate;

                    case MsgType.VOICE:
                        return VoiceTemplate;
                }
            }
            else
            {
                switch (msgType)
                {
                    case MsgType.TEXT:
                        return TextSendTemplate;

                    case MsgType.IMAGE:
                        return ImageSendTemplate;

                    case MsgType.VOICE:
                        return VoiceSendTemplate;
                }
            }
            // A received message whose type is not TEXT, IMAGE or VOICE ends here. Any template
            // property left unset returns null.
            return DefaultTemplate;
        }
    }
}

using System;
using System.Globalization;
using System.Windows.Data;
using Newtonsoft.Json.Linq;
using NIM;

namespace QuavoTor.Module.IM.Msg
{
    /// <summary>
    /// 按消息类型生成消息视图：图片、文件、语音、优惠券("3")、自定义表情("4")，其余为文本
    /// </summary>
    public class HMsgViewConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var msg = value as HIMMsgModel;
            if (msg == null) return null;
            BaseHMsgView view;
            switch (msg.NimType)
            {
                case NIMMessageType.EImage: view = new HMsgImageView(); break;
                case NIMMessageType.EFile: view = new HMsgFileView(); break;
                case NIMMessageType.EAudio: view = new HMsgAudioView(); break;
                case NIMMessageType.ECustom:
                    var content = (msg.Data as NIMCustomMessage<object>)?.CustomContent;
                    var type = (content as CustomMessae)?.Type ?? (content as JObject)?["type"]?.ToString();
                    view = type == "3" ? new HMsgCouponView() : type == "4" ? new HMsgCustomEmojiView() : new HMsgTextView();
                    break;
                default: view = new HMsgTextView(); break;
            }
            view.MsgData = msg;
            view.InitView();
            return view;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}

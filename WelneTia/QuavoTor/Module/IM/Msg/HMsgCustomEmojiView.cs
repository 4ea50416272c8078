/*
 * Shows a custom-emoji message as a 160-pixel-wide picture, looked up by its chartlet value in the
 * client's emoticon list and placed on a transparent border with no bubble or arrow.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using QuavoTor.Module.IM;


namespace QuavoTor.Module.IM.Msg
{
    /// <summary>
    /// 消息视图：自定义表情
    /// </summary>
    public class HMsgCustomEmojiView : BaseHMsgView
    {
        private NIM.NIMCustomMessage<Object> NimMsg
        {
            get { return this.MsgData.Data as NIM.NIMCustomMessage<object>; }
        }

        protected override FrameworkElement CreateBody()
        {
            var bd = (Grid)base.CreateBody();

            var brd = new Border()
            {
                CornerRadius = new System.Windows.CornerRadius(4),
            };
            brd.Background = new SolidColorBrush(System.Windows.Media.Colors.Transparent);
            var emojiData = this.GetCustomData<CustomEmoji>();
            if (emojiData != null && emojiData.Data != null)
            {
                // Chartlet 12 maps to ID emoticon_12; with no match or no file the image gets no
                // source, so an empty 160-wide box is shown.
                var emoji = HIMClient.Instance.AllEmoticons.FirstOrDefault(e => e.ID == $"emoticon_{emojiData.Data.Chartlet}");
                var img =  new Image() { Width = 160, Stretch = Stretch.Uniform };
                if(!string.IsNullOrEmpty(emoji?.File))
                {
                    BitmapImage bimage = new BitmapImage();
                    bimage.BeginInit();
                    bimage.UriSource = new Uri(emoji.File, UriKind.RelativeOrAbsolute);
                    bimage.EndInit();
                    img.Source = bimage;
                }
                brd.Child = img;
            }

            // The border is added even when the payload is missing, leaving an empty body.
            bd.Children.Add(brd);

            return bd;
        }

    }
}

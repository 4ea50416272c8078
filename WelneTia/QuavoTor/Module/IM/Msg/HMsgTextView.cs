using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace QuavoTor.Module.IM.Msg
{
    /// <summary>
    /// 消息视图：文本；订单等其他自定义消息也以文字显示
    /// </summary>
    public class HMsgTextView : BaseHMsgView
    {
        protected override FrameworkElement CreateBody()
        {
            var bd = (Grid)base.CreateBody();
            var brd = new Border()
            {
                CornerRadius = new CornerRadius(4),
                Padding = new Thickness(8),
                MaxWidth = 400,
                Background = this.MsgData.Direction == MsgDirection.Send ? SendBgBrush : ReceiveBgBrush,
                Child = new TextBlock()
                {
                    Text = GetText(),
                    TextWrapping = TextWrapping.Wrap,
                    Foreground = this.MsgData.Direction == MsgDirection.Send ? Brushes.White : Brushes.Black
                },
                ContextMenu = this.CreateContentMenu(MenuType.CopyMenu | MenuType.DeleteMenu)
            };
            brd.SetValue(Grid.ColumnProperty, this.MsgData.Direction == MsgDirection.Send ? 0 : 1);
            bd.Children.Add(brd);
            this.CreateArrowForBody(bd, true);
            return bd;
        }

        private string GetText()
        {
            var textMsg = this.MsgData.Data as NIM.NIMTextMessage;
            if (textMsg != null)
            {
                return textMsg.TextContent;
            }
            if (this.MsgData.NimType == NIM.NIMMessageType.ECustom)
            {
                var order = this.GetCustomData<CustomOrder>();
                if (order?.Data?.OrderId != null)
                {
                    return $"订单：{order.Data.OrderId}\r\n{order.Data.GoodsTypes}种商品，共{order.Data.GoodsCount}件，合计￥{order.Data.TotalPrice}";
                }
            }
            return "";
        }

        protected override void OnCopyMenuClick()
        {
            base.OnCopyMenuClick();
            Clipboard.SetText(GetText());
        }
    }
}

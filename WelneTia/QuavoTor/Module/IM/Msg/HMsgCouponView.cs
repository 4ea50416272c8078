/*
 * Renders a coupon message as a fixed 240-pixel card and, on click, raises
 * HimMsgAdapter.PickCouponEvent with the coupon's data. CreateBody reads the custom payload for
 * the memo line and stores it in customCoupon. OnBodyLeftClick reads the payload again, so the
 * event gets the current data. The card has two rows, each a background image with a stack of text
 * laid over it in the same cell.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using NIM;
using NIM.Team;
using NIM.Messagelog;
using NIM.SessionHistory;
using NIM.Nos;
using QuavoTor.Common.Logging;

namespace QuavoTor.Module.IM.Msg
{
    /// <summary>
    /// 消息视图：优惠券
    /// </summary>
    public class HMsgCouponView : BaseHMsgView
    {
        /// <summary>
        /// Relative pack URIs into the resource assembly, used for the card's top and bottom
        /// backgrounds and the footer logo.
        /// </summary>
        private const string Coupon_Bottom = "/WelneTia;component/Resource/img/hxImg/coupon_bottom.png";
        private const string Coupon_Top = "/WelneTia;component/Resource/img/hxImg/coupon_top.png";
        private const string Hui_Logo = "/WelneTia;component/Resource/img/hxImg/hui_logo.png";

        private NIM.NIMCustomMessage<Object> NimMsg
        {
            get { return this.MsgData.Data as NIM.NIMCustomMessage<object>; }
        }

        protected override FrameworkElement CreateBody()
        {
            var bd = (Grid)base.CreateBody();

            // The card always sits in column 0 and gets no arrow, whatever the message direction.
            var brd = new Border()
            {
                CornerRadius = new System.Windows.CornerRadius(4),
                Cursor = System.Windows.Input.Cursors.Hand
            };
            brd.SetValue(Grid.ColumnProperty, 0);
            var grd = new Grid { Width = 240 };
            // Row 0 takes the remaining height for the headline area; row 1 sizes to the footer
            // image and its text.
            grd.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1.0, GridUnitType.Star) });
            grd.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
            this.customCoupon = this.GetCustomData<CustomCoupon>();
            // A missing payload or missing data yields a null memo, which leaves the second text
            // line empty.
            var memo = customCoupon?.Data?.Memo;

            // BeginInit/EndInit lets UriSource be set before the bitmap loads; the same pattern is
            // used for all three images.
            BitmapImage bimage = new BitmapImage();
            bimage.BeginInit();
            bimage.UriSource = new Uri(Coupon_Top, UriKind.Relative);
            bimage.EndInit();
            var img = new Image()
            {
                Source = bimage,
                Stretch = Stretch.UniformToFill,
            };
            img.SetValue(Grid.RowProperty, 0);
            grd.Children.Add(img);

            // Added after the top image in the same cell, so the headline and memo draw over the
            // background.
            var tipsStack = new StackPanel()
            {
                Orientation = Orientation.Vertical,
                HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch,
                VerticalAlignment = System.Windows.VerticalAlignment.Stretch
            };
            tipsStack.Children.Add(new TextBlock()
            {
                Text = "查看优惠券",
                FontSize = 16,
                Margin = new Thickness(10, 10, 0, 15),
                Foreground = new SolidColorBrush(System.Windows.Media.Colors.White)
            });
            // The memo stays on one line and is cut with an ellipsis at the card's 240-pixel
            // width.
            tipsStack.Children.Add(new TextBlock()
            {
                Text = memo,
                Margin = new Thickness(10, 0, 0, 0),
                Foreground = new SolidColorBrush(System.Windows.Media.Colors.White),
                FontSize = 12,
                TextWrapping = System.Windows.TextWrapping.NoWrap,
                TextTrimming = System.Windows.TextTrimming.CharacterEllipsis
            });
            tipsStack.SetValue(Grid.RowProperty, 0);

            grd.Children.Add(tipsStack);

            BitmapImage bimage3 = new BitmapImage();
            bimage3.BeginInit();
            bimage3.UriSource = new Uri(Coupon_Bottom, UriKind.Relative);
            bimage3.EndInit();
            var img2 = new Image()
            {
                Source = bimage3,
                Stretch = Stretch.UniformToFill,
            };
            img2.SetValue(Grid.RowProperty, 1);
            grd.Children.Add(img2);

            var bottomStack = new StackPanel()
            {
                Orientation = Orientation.Horizontal,
                HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch,
                VerticalAlignment = System.Windows.VerticalAlignment.Stretch
            };
            BitmapImage bimageLogo = new BitmapImage();
            bimageLogo.BeginInit();
            bimageLogo.UriSource = new Uri(Hui_Logo, UriKind.Relative);
            bimageLogo.EndInit();
            var imgLogo = new Image()
            {
                Source = bimageLogo,
                Stretch = Stretch.Uniform,
                Margin = new Thickness(10, 5, 10, 5)
            };
            bottomStack.Children.Add(imgLogo);
            bottomStack.Children.Add(new TextBlock()
            {
                Text = "下单有优惠,订单全正品 ",
                FontSize = 10,
                Foreground = new SolidColorBrush(System.Windows.Media.Colors.Gray),
                VerticalAlignment =System.Windows.VerticalAlignment.Center
            });
            // Same overlay arrangement as row 0: the logo and tagline sit on the bottom background
            // image.
            bottomStack.SetValue(Grid.RowProperty, 1);
            grd.Children.Add(bottomStack);


            brd.Child = grd;
            // Only a delete entry is offered; coupons have no copy or save-as.
            brd.ContextMenu = this.CreateContentMenu(MenuType.DeleteMenu);

            bd.Children.Add(brd);

            return bd;
        }
        /// <summary>
        /// Payload cache, set by CreateBody and refreshed by OnBodyLeftClick.
        /// </summary>
        CustomCoupon customCoupon;


        protected override void OnBodyLeftClick()
        {
            // The payload is read again here rather than taken from the cached field, and a null
            // payload raises no event; this override does not call the base click handler.
            this.customCoupon = this.GetCustomData<CustomCoupon>();
            if (customCoupon != null)
            {
                // With no subscriber the null-conditional call does nothing.
                HimMsgAdapter.PickCouponEvent?.Invoke(customCoupon.Data);
            }
        }
    }
}

/*
 * Switches a coupon ladder view between a percentage list and an amount list through the
 * IsShowFullRedutionPrec flag. True shows the percentage list and collapses the amount list, and
 * false does the reverse. A wheel handler re-raises mouse-wheel input from the lists.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace WelneTia.View.Controls
{
    /// <summary>
    /// NewCouponLadderControl.xaml 的交互逻辑
    /// </summary>
    public partial class NewCouponLadderControl : UserControl
    {
        /// <summary>
        /// The callback runs only on change, so with the default of false the starting visibility
        /// comes from XAML until the flag is first set to true.
        /// </summary>
        public static readonly DependencyProperty IsShowFullRedutionPrecProperty =
            DependencyProperty.Register("IsShowFullRedutionPrec", typeof(bool), typeof(NewCouponLadderControl), new PropertyMetadata(false, (o, a) =>
            {
                NewCouponLadderControl owner = o as NewCouponLadderControl;
                if (owner != null)
                {
                    if ((bool)a.NewValue)
                    {
                        owner.FullRedctionPercLV.Visibility = Visibility.Visible;
                        owner.FullRedctionAmountLV.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        owner.FullRedctionPercLV.Visibility = Visibility.Collapsed;
                        owner.FullRedctionAmountLV.Visibility = Visibility.Visible;
                    }
                }
            }));

        public bool IsShowFullRedutionPrec
        {
            get { return (bool)GetValue(IsShowFullRedutionPrecProperty); }
            set { SetValue(IsShowFullRedutionPrecProperty, value); }
        }

        public NewCouponLadderControl()
        {
            InitializeComponent();
        }

        private void LV_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            FrameworkElement fe = sender as FrameworkElement;
            // Copies the device, timestamp and delta into a new MouseWheel event raised on the
            // sender. The preview event is not marked handled, so its own routing also continues.
            MouseWheelEventArgs eventArg = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta);
            eventArg.RoutedEvent = UIElement.MouseWheelEvent;
            eventArg.Source = sender;
            fe.RaiseEvent(eventArg);
        }
    }
}

/*
 * Page for creating a coupon, bound to a new NewCouponRefactorViewModel, that passes mouse-wheel
 * input from an inner grid on to the elements around it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using QuavoTor.View;
using WelneTia.ViewModel;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// 新建优惠券
    /// </summary>
    public partial class NewCouponRefactorPage : BasePage
    {
        public NewCouponRefactorPage()
        {
            InitializeComponent();

            DataContext = new NewCouponRefactorViewModel();
        }


        /// <summary>
        /// 将鼠标滚动事件转移给外层DataGrid
        /// </summary>
        private void DG_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            FrameworkElement dg = sender as FrameworkElement;
            //Handled == true会导致事件不再向上冒泡传输，需创建新事件传输
            var eventArg = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta);
            // The copy is a plain MouseWheelEvent with the original device, timestamp and delta,
            // raised on the sender so it bubbles up to the outer DataGrid.
            eventArg.RoutedEvent = MouseWheelEvent;
            eventArg.Source = sender;
            dg.RaiseEvent(eventArg);
        }


    }
}

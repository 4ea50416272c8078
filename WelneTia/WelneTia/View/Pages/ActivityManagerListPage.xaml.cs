/*
 * Code-behind for the activity list page: it binds a new ActivityManagerListViewModel as data
 * context, re-raises wheel input from an inner list as a bubbling MouseWheel event so outer
 * scrolling containers still receive it, and stops left-button presses on a grid from travelling
 * further up the element tree.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WelneTia.ViewModel;
using QuavoTor.View;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// 活动列表页面
    /// </summary>
    public partial class ActivityManagerListPage : BasePage
    {
        public ActivityManagerListPage()
        {
            InitializeComponent();
            this.DataContext = new ActivityManagerListViewModel();
        }

        /// <summary>
        /// 上下滑动后传递上一级
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LV_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // The sender is cast without a null check, so this handler must be attached to a
            // FrameworkElement.
            FrameworkElement parent = (sender as FrameworkElement);
            // A new args object is built because the incoming one is tied to the preview event;
            // giving it MouseWheelEvent lets it bubble through ancestors.
            MouseWheelEventArgs mouseWheelEventArgs = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta);
            mouseWheelEventArgs.RoutedEvent = UIElement.MouseWheelEvent;
            mouseWheelEventArgs.Source = sender;
            parent.RaiseEvent(mouseWheelEventArgs);
        }

        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Marking the press handled keeps ancestor mouse-down handlers from reacting to it.
            e.Handled = true;
        }
    }
}

/*
 * Binds the page to a new SubmitImportOrderViewModel. The mouse wheel scrolls BrandConrol's list
 * sideways, and a left click on an item's grid runs the view model's product-choice command with
 * that item's data.
 */
using WelneTia.ViewModel;
using QuavoTor.Common.Utility;
using QuavoTor.View;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// SubmitImportOrderPage.xaml 的交互逻辑
    /// </summary>
    public partial class SubmitImportOrderPage : BasePage
    {
        public SubmitImportOrderPage()
        {
            this.InitializeComponent();
            DataContext = new SubmitImportOrderViewModel();
            Loaded += ExchangeGoodsEditPage_Loaded;
        }

        void ExchangeGoodsEditPage_Loaded(object sender, RoutedEventArgs e)
        {
            // Passing true registers for handledEventsToo, so this handler still runs when the
            // list has already marked the wheel event handled.
            BrandConrol.AddHandler(ListView.MouseWheelEvent, new MouseWheelEventHandler(list_MouseWheel), true);
        }

        //文本权限listview只能滚动到一行，让他能滚动多行
        private void list_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            ScrollViewer scrollViewer = VisualHelper.GetVisualChild<ScrollViewer>((ItemsControl)sender);
            if (scrollViewer != null)
            {
                // Integer division: a wheel notch of 120 gives 2 and moves the offset 2 left, -120
                // moves it 2 right, and any delta smaller than 60 in size moves nothing.
                int num = e.Delta / 60;
                double pos = scrollViewer.HorizontalOffset - num;
                scrollViewer.ScrollToHorizontalOffset(pos);
            }
        }

        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (DataContext is SubmitImportOrderViewModel)
            {
                FrameworkElement grid = sender as FrameworkElement;
                (DataContext as SubmitImportOrderViewModel).ChoiceProdCmd.Execute(grid?.DataContext);
            }
        }
    }
}

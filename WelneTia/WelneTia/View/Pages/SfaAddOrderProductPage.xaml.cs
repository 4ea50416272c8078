/*
 * Order product page that binds SfaAddOrderProductViewModel. Once loaded, it makes vertical wheel
 * movement over BrandConrol scroll the control horizontally.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WelneTia.ViewModel;
using QuavoTor.Common.Utility;
using QuavoTor.Model.Contract;
using QuavoTor.View;

namespace WelneTia.View.Pages
{
    public partial class SfaAddOrderProductPage : BasePage
    {
        public SfaAddOrderProductPage()
        {
            InitializeComponent();
            this.DataContext = new SfaAddOrderProductViewModel();
            this.Loaded += SfaAddOrderProductPage_Loaded;
        }
        /// <summary>
        /// 控件加载完毕，添加滚动监听
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SfaAddOrderProductPage_Loaded(object sender, RoutedEventArgs e)
        {
            // Passing true for handledEventsToo lets this handler run even after the list's own
            // ScrollViewer has marked the wheel event handled.
            this.BrandConrol.AddHandler(MouseWheelEvent, new MouseWheelEventHandler(list_MouseWheel), true);
        }
        /// <summary>
        /// 兼容鼠标滚轮上下操作listview实现水平滚动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void list_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Uses the first ScrollViewer in the control's visual tree; if none is found, the
            // wheel does nothing here.
            var sv = VisualHelper.GetVisualChild<ScrollViewer>(sender as ItemsControl);
            if(sv!=null)
            {
                //拆分鼠标滚动值为快(line)
                int scrollAmount = e.Delta/60;

                //滚动处理
                var res = sv.HorizontalOffset - scrollAmount;
                sv.ScrollToHorizontalOffset(res);
            }
        }
		
    }
}

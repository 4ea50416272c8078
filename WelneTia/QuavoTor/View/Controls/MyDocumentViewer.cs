/*
 * A DocumentViewer that starts disabled with a black border and, once loaded, hides the print
 * button. It looks up the "Print_ToolBar" part in its own template, then the "PrintButton" part in
 * that toolbar's template, and collapses the button.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace QuavoTor.View.Controls
{
    public class MyDocumentViewer : DocumentViewer
    {
        /// <summary>
        /// 当前文档阅读器控件构造函数定义
        /// </summary>
        public MyDocumentViewer()
        {
            IsEnabled = false;
            BorderBrush = new SolidColorBrush(Colors.Black);
            this.Loaded += MyDocumentViewer_Loaded;
        }

        private void MyDocumentViewer_Loaded(object sender, RoutedEventArgs e)
        {
            var printContainer = this.Template.FindName("Print_ToolBar", this);
            if (printContainer != null)
            {
                // Each lookup is guarded, so a template missing either part leaves the viewer
                // unchanged.
                var printButton = ((Control)printContainer).Template.FindName("PrintButton", (Control)printContainer) as FrameworkElement;
                if (printButton != null)
                {
                    printButton.Visibility = Visibility.Collapsed;
                }
            }
        }
    }
}

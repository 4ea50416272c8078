/*
 * Code-behind for a pop-up page that loads its XAML and gets a fresh PrintDriverTipViewModel as
 * its data context, which its bindings resolve against.
 */
using System.Windows;
using System.Windows.Controls;
using QuavoTor.ViewModel;

namespace QuavoTor.View.Pages
{
    /// <summary>
    /// PrintDriverTipPage.xaml 的交互逻辑
    /// </summary>
    public partial class PrintDriverTipPage : BasePopPage
    {
        public PrintDriverTipPage()
        {
            InitializeComponent();
            DataContext = new PrintDriverTipViewModel();
        }
    }
}

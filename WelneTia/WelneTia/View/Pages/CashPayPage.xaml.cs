/*
 * Code-behind that builds the page's XAML layout, then gives it a fresh CashPayViewModel as the
 * DataContext for its bindings.
 */
using System.Windows;
using QuavoTor.Common;
using WelneTia.ViewModel;
using QuavoTor.View;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// CashPayPage.xaml 的交互逻辑
    /// </summary>
    public partial class CashPayPage : BasePage
    {
        public CashPayPage()
        { 
            InitializeComponent();
            DataContext = new CashPayViewModel();
        }
    }
}

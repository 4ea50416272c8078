/*
 * Loads this WPF page's controls from XAML and binds them to a new BratenexStoreSkuBillViewModel.
 */
using System.Windows;
using System.Windows.Controls;
using QuavoTor.View;
using WelneTia.ViewModel;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// BratenexStoreSkuBillPage.xaml 的交互逻辑
    /// </summary>
    public partial class BratenexStoreSkuBillPage : BasePage
    {
        public BratenexStoreSkuBillPage()
        {
            // Creates the controls declared in BratenexStoreSkuBillPage.xaml; they exist only
            // after this call.
            InitializeComponent();
            this.DataContext = new BratenexStoreSkuBillViewModel();
        }
    }
}

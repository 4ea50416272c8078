/*
 * Builds the page's controls from XAML, then gives the page its own
 * BratenexStoreOrderBillViewModel as the data context.
 */
using System.Windows;
using System.Windows.Controls;
using QuavoTor.View;
using WelneTia.ViewModel;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// BratenexStoreOrderBillPage.xaml 的交互逻辑
    /// </summary>
    public partial class BratenexStoreOrderBillPage : BasePage
    {
        public BratenexStoreOrderBillPage()
        {
            InitializeComponent();
            // Bindings declared in the XAML resolve against this object, which child controls
            // inherit through DataContext.
            this.DataContext = new BratenexStoreOrderBillViewModel();
        }
    }
}

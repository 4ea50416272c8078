/*
 * Loads this WPF page from its XAML and makes a new BratenexOrderBillViewModel the source for its
 * data bindings.
 */
using System.Windows;
using System.Windows.Controls;
using WelneTia.ViewModel;
using QuavoTor.View;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// BratenexOrderBillPage.xaml 的交互逻辑
    /// </summary>
    public partial class BratenexOrderBillPage : BasePage
    {
        public BratenexOrderBillPage()
        {
            InitializeComponent();
            // Each page instance gets its own view model, so separate pages keep separate state.
            this.DataContext = new BratenexOrderBillViewModel();
        }
    }
}

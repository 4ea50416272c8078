/*
 * Builds this WPF page from its XAML and makes a new ExchangeGoodsViewModel its data context.
 */
using System.Windows;
using System.Windows.Controls;
using QuavoTor.View;
using WelneTia.ViewModel;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// ExchangeGoodsPage.xaml 的交互逻辑
    /// </summary>
    public partial class ExchangeGoodsPage : BasePage
    {
        public ExchangeGoodsPage()
        {
            InitializeComponent();
            // Controls without their own DataContext inherit this one, so their bindings read from
            // it.
            this.DataContext = new ExchangeGoodsViewModel();
        }
    }
}

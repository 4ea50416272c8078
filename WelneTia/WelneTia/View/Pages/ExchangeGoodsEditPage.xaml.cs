/*
 * A page whose code-behind only loads the XAML and sets a new ExchangeGoodsEditViewModel as its
 * DataContext, one per page instance.
 */
using QuavoTor.View;
using WelneTia.ViewModel;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// ExchangeGoodsEditPage.xaml 的交互逻辑
    /// </summary>
    public partial class ExchangeGoodsEditPage : BasePage
    {
        public ExchangeGoodsEditPage()
        {
            InitializeComponent();
            this.DataContext = new ExchangeGoodsEditViewModel();
        }
    }
}

/*
 * Pop-up page that binds the delivered info object as its data context once loaded, and whose
 * confirm step always completes with true without checking anything.
 */
using System.Threading.Tasks;
using System.Windows;
using QuavoTor.View;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// BillingAddressInfoPage.xaml 的交互逻辑
    /// </summary>
    public partial class BillingAddressInfoPage : BasePopPage
    {
        public BillingAddressInfoPage()
        {
            InitializeComponent();
            this.Loaded += BillingAddressInfoPage_Loaded;
        }

        void BillingAddressInfoPage_Loaded(object sender, RoutedEventArgs e)
        {
            // When no DeliverContext was supplied, DataContext is left as it is.
            if(null != this.DeliverContext)
            {
                this.DataContext = this.DeliverContext.Info;
            }
        }

        public override Task<bool> OnConfirm()
        {
            return Task.Factory.StartNew(() =>
            {
                return true;
            });
        }
    }
}

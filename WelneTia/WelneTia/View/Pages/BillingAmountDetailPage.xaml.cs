/*
 * Code-behind for a pop-up page that, once loaded, binds its XAML to the Info object carried by
 * the inherited DeliverContext.
 */
using System.Windows;
using WelneTia.ViewModel;
using QuavoTor.View;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// BillingAmountDetailPage.xaml 的交互逻辑
    /// </summary>
    public partial class BillingAmountDetailPage : BasePopPage
    {
        public BillingAmountDetailPage()
        {
            InitializeComponent();
            Loaded += OnPageLoaded;
        }

        private void OnPageLoaded(object sender, RoutedEventArgs e)
        {
            // If there is no context, the DataContext stays unset.
            if (null != DeliverContext)
            {
                DataContext = DeliverContext.Info;
            }
        }
    }
}

/*
 * Builds the billing order fee detail page from its XAML, then binds it to a new
 * BillingOrderFeeDetailViewModel as its data context.
 */
namespace WelneTia.View.Pages
{
  using WelneTia.ViewModel.Pages;

  /// <summary>
  /// Interaction logic for BillingOrderFeeDetailPage.xaml
  /// </summary>
  public partial class BillingOrderFeeDetailPage : QuavoTor.View.BasePage
  {
    public BillingOrderFeeDetailPage()
    {
      this.InitializeComponent();
      this.DataContext = new BillingOrderFeeDetailViewModel();
    }
  }
}

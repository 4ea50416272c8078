/*
 * Creates the billing service fee detail page, loading the XAML first so its bindings attach once
 * the new view model becomes the DataContext.
 */
namespace WelneTia.View.Pages
{
  using WelneTia.ViewModel.Pages;

  /// <summary>
  /// Interaction logic for BillingServiceFeeDetailPage.xaml
  /// </summary>
  public partial class BillingServiceFeeDetailPage : QuavoTor.View.BasePage
  {
    public BillingServiceFeeDetailPage()
    {
      this.InitializeComponent();
      this.DataContext = new BillingServiceFeeDetailViewModel();
    }
  }
}

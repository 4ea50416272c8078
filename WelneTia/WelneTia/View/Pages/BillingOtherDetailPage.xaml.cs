/*
 * Loads the billing other detail page's XAML and gives it a fresh BillingOtherViewModel, so each
 * page instance gets its own view model.
 */
namespace WelneTia.View.Pages
{
  using WelneTia.ViewModel;

  /// <summary>
  /// Interaction logic for BillingOtherDetailPage.xaml
  /// </summary>
  public partial class BillingOtherDetailPage : QuavoTor.View.BasePage
  {
    public BillingOtherDetailPage()
    {
      this.InitializeComponent();
      this.DataContext = new BillingOtherViewModel();
    }
  }
}

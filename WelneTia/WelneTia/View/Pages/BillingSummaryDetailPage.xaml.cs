/*
 * Sets up the billing summary detail page: the XAML components load first, then a newly created
 * BillingSummaryDetailViewModel becomes the default source for its bindings.
 */
using System.Windows.Controls;

namespace WelneTia.View.Pages
{
  using WelneTia.ViewModel.Pages;

  /// <summary>
  /// Interaction logic for BillingSummaryDetailPage.xaml
  /// </summary>
  public partial class BillingSummaryDetailPage : QuavoTor.View.BasePage
  {
    public BillingSummaryDetailPage()
    {
      this.InitializeComponent();
      this.DataContext = new BillingSummaryDetailViewModel();
    }
  }
}

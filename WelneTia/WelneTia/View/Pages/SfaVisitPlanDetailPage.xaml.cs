/*
 * Builds the SfaVisitPlanDetailPage from XAML, then sets a fresh SfaVisitPlanDetailViewModel as
 * its DataContext for data binding.
 */
namespace WelneTia.View.Pages
{
  using WelneTia.ViewModel;

  /// <summary>
  /// Interaction logic for SfaVisitPlanDetailPage.xaml
  /// </summary>
  public partial class SfaVisitPlanDetailPage : QuavoTor.View.BasePage
  {
    public SfaVisitPlanDetailPage()
    {
      this.InitializeComponent();
      this.DataContext = new SfaVisitPlanDetailViewModel();
    }
  }
}

/*
 * Loads the CodOrderSpecialPage markup and binds it to its own new CodOrderSpecialViewModel
 * instance through DataContext.
 */
namespace WelneTia.View.Pages
{
  using WelneTia.ViewModel;

  /// <summary>
  /// Interaction logic for CodOrderSpecialPage.xaml
  /// </summary>
  public partial class CodOrderSpecialPage : QuavoTor.View.BasePage
  {
    public CodOrderSpecialPage()
    {
      this.InitializeComponent();
      this.DataContext = new CodOrderSpecialViewModel();
    }
  }
}

namespace WelneTia.View.Pages
{
  using WelneTia.ViewModel;

  /// <summary>
  /// Interaction logic for SrManagePage.xaml
  /// </summary>
  public partial class SrManagePage : QuavoTor.View.BasePage
  {
    public SrManagePage()
    {
      // Each page instance owns the view model it creates here.
      this.InitializeComponent();
      this.DataContext = new SrManageViewModel();
    }
  }
}

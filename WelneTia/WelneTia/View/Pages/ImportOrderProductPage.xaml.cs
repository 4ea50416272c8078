/*
 * Builds the import order product page and assigns a new ImportOrderProductViewModel, so bindings
 * declared in its XAML read from it by default.
 */
namespace WelneTia.View.Pages
{
  using WelneTia.ViewModel;

  /// <summary>
  /// Interaction logic for ImportOrderProductPage.xaml
  /// </summary>
  public partial class ImportOrderProductPage : QuavoTor.View.BasePage
  {
    public ImportOrderProductPage()
    {
      this.InitializeComponent();
      this.DataContext = new ImportOrderProductViewModel();
    }
  }
}

/*
 * Initializes the import order page from XAML and attaches a fresh ImportOrderViewModel that is
 * created together with the page.
 */
using System.Windows.Controls;

namespace WelneTia.View.Pages {
  using WelneTia.ViewModel;

  /// <summary>
  /// Interaction logic for ImportOrderPage.xaml
  /// </summary>
  public partial class ImportOrderPage : QuavoTor.View.BasePage
  {
    public ImportOrderPage()
    {
      this.InitializeComponent();
      this.DataContext = new ImportOrderViewModel();
    }
  }
}

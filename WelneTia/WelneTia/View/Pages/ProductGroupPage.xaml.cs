/*
 * Creates the product group page from XAML and binds it to a fresh ProductGroupViewModel from the
 * ViewModel.Pages namespace.
 */
namespace WelneTia.View.Pages
{
    using WelneTia.ViewModel.Pages;

    /// <summary>
    /// Interaction logic for ProductGroupPage.xaml
    /// </summary>
    public partial class ProductGroupPage : QuavoTor.View.BasePage
    {
        public ProductGroupPage()
        {
            InitializeComponent();
            this.DataContext = new ProductGroupViewModel();
        }
    }
}

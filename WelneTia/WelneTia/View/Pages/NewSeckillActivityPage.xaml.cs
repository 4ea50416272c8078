/*
 * Loads the NewSeckillActivityPage layout, then gives it a newly created
 * NewSeckillActivityViewModel as the default source for its bindings.
 */
namespace WelneTia.View.Pages
{
    using WelneTia.ViewModel;

    /// <summary>
    /// Interaction logic for NewSeckillActivityPage.xaml
    /// </summary>
    public partial class NewSeckillActivityPage : QuavoTor.View.BasePage
    {
        public NewSeckillActivityPage()
        {
            InitializeComponent();
            this.DataContext = new NewSeckillActivityViewModel();
        }
    }
}

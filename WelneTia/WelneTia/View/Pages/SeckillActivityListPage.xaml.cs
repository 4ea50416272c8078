/*
 * Loads the seckill activity list page and attaches a new SeckillActivityListViewModel, which the
 * page's data bindings read from by default.
 */
namespace WelneTia.View.Pages
{
    using WelneTia.ViewModel;

    /// <summary>
    /// Interaction logic for SeckillActivityListPage.xaml
    /// </summary>
    public partial class SeckillActivityListPage : QuavoTor.View.BasePage
    {
        public SeckillActivityListPage()
        {
            InitializeComponent();
            this.DataContext = new SeckillActivityListViewModel();
        }
    }
}

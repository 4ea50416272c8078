/*
 * Loads the SrPerformanceStatisticsPage markup and binds it to a newly constructed
 * SrPerformanceStatisticsViewModel, one instance for each page created.
 */
namespace WelneTia.View.Pages
{
    using WelneTia.ViewModel;

    /// <summary>
    /// Interaction logic for SrPerformanceStatisticsPage.xaml
    /// </summary>
    public partial class SrPerformanceStatisticsPage : QuavoTor.View.BasePage
    {
        public SrPerformanceStatisticsPage()
        {
            InitializeComponent();
            this.DataContext = new SrPerformanceStatisticsViewModel();
        }
    }
}

/*
 * Builds the page layout, then binds a new DstBusinessStatisticsViewModel created for this page
 * instance as data context.
 */
using System.Windows.Controls;
using WelneTia.ViewModel;
using QuavoTor.View;

namespace WelneTia.View.Pages
{
    public partial class DstBusinessStatisticsPage : BasePage
    {
        public DstBusinessStatisticsPage()
        {
            InitializeComponent();
            this.DataContext = new DstBusinessStatisticsViewModel();
        }
    }
}

/*
 * Code-behind for a page that constructs its XAML and binds it to a fresh
 * SfaVisitPlanListViewModel per page instance.
 */
using System.Windows;
using WelneTia.ViewModel;
using QuavoTor.View;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// SfaVisitPlanListPage.xaml 的交互逻辑
    /// </summary>
    public partial class SfaVisitPlanListPage : BasePage
    {
        public SfaVisitPlanListPage()
        {
            InitializeComponent();
            DataContext = new SfaVisitPlanListViewModel();
        }
    }
}

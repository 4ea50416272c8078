/*
 * Builds the page's XAML layout and gives it a new EmployeeListViewModel as DataContext, one per
 * page instance.
 */
using System.Windows; 
using WelneTia.ViewModel;
using QuavoTor.View;
namespace WelneTia.View.Pages
{
    /// <summary>
    /// EmployeeListPage.xaml 的交互逻辑
    /// </summary>
    public partial class EmployeeListPage : BasePage
    {
        public EmployeeListPage()
        { 
            InitializeComponent();
            DataContext = new EmployeeListViewModel();
        }
    }
}

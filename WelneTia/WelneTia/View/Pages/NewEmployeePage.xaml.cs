/*
 * Pop-up page code-behind that builds its XAML layout and binds it to a new NewEmployeeViewModel;
 * the page holds no state of its own.
 */
using System.Windows;
using WelneTia.View;
using WelneTia.ViewModel;
using QuavoTor.Common.Utility;
using WelneTia.ViewModel.Pages;
using QuavoTor.View;


namespace WelneTia.View.Pages
{
    /// <summary>
    /// NewEmployeePage.xaml 的交互逻辑
    /// </summary>
    public partial class NewEmployeePage : BasePopPage
    {
        public NewEmployeePage()
        {
            InitializeComponent();
            DataContext = new NewEmployeeViewModel();
        }
    }
}

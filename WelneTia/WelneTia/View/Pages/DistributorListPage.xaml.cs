/*
 * Builds the page from its XAML and binds it to its own new view model.
 */
using System.Windows;
using System.Windows.Controls;
using MahApps.Metro.Controls;

using WelneTia.ViewModel;
using WelneTia.Model.Bindable;

namespace WelneTia.View.Pages
{
    /// <summary>
    ///  打单 - 常用订货网点选择
    /// </summary>
    public partial class DistributorListPage : QuavoTor.View.BasePage
    {
        public DistributorListPage()
        {
            InitializeComponent();
            // Set after InitializeComponent, once the XAML elements exist to receive the bindings.
            DataContext = new DistributorListViewModel();
        }
    }
}

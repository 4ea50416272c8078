/*
 * Distributor channel page whose code-behind only loads the XAML and sets a new
 * DistributorChannelViewModel as its data context.
 */
using System.Windows;
using System.Windows.Controls;
using WelneTia.ViewModel;
using QuavoTor.View;

namespace WelneTia.View.Pages
{
    public partial class DistributorChannelPage : BasePage
    {
        public DistributorChannelPage()
        {
            InitializeComponent();
            this.DataContext = new DistributorChannelViewModel();
        }
    }
}

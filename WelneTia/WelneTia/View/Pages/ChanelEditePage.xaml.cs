/*
 * Builds the page's XAML layout and binds it to its own new ChanelEditeViewModel.
 */
using WelneTia.ViewModel;
using QuavoTor.View;
using System.Windows.Controls;
using System.Windows;

namespace WelneTia.View.Pages
{
    public partial class ChanelEditePage : BasePage
    {

        public ChanelEditePage()
        {
            InitializeComponent(); 
            DataContext = new ChanelEditeViewModel();
        }
    }
}

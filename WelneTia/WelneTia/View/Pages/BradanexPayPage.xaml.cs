/*
 * Code-behind for a page that builds its XAML layout and binds it to a new BradanexPayViewModel,
 * one per page instance.
 */
using System.Windows;
using QuavoTor.Common;
using WelneTia.ViewModel;
using QuavoTor.View;

namespace WelneTia.View.Pages
{
    /// <summary>
    /// BradanexPayPage.xaml 的交互逻辑
    /// </summary>
    public partial class BradanexPayPage : BasePage
    {
        public BradanexPayPage()
        { 
            InitializeComponent();
            DataContext= new BradanexPayViewModel();
        }
    }
}

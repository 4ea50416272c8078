/*
 * Code-behind for a pop-up page that loads its XAML and gets a fresh NewPaperViewModel as its data
 * context, which its bindings resolve against.
 */
using System.Windows;
using System.Windows.Controls;
using QuavoTor.ViewModel.Pages;

namespace QuavoTor.View.Pages
{
    /// <summary>
    /// NewPaperPage.xaml 的交互逻辑
    /// </summary>
    public partial class NewPaperPage : BasePopPage
    {
        public NewPaperPage()
        {
            InitializeComponent();
            DataContext = new NewPaperViewModel();
        }
    }
}

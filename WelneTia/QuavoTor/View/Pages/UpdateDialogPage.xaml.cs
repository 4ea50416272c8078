/*
 * Code-behind for a pop-up page that loads its XAML and gets a fresh UpdateDialogViewModel as its
 * data context, which its bindings resolve against.
 */
using System.Windows;
using System.Windows.Controls;
using QuavoTor.ViewModel;

namespace QuavoTor.View.Pages
{
    /// <summary>
    /// UpdateDialogPage.xaml 的交互逻辑
    /// </summary>
    public partial class UpdateDialogPage : BasePopPage
    {
        public UpdateDialogPage()
        {
            InitializeComponent();
            DataContext = new UpdateDialogViewModel();
        }
    }
}

/*
 * Code-behind for a pop-up page that loads its XAML and gets a fresh ModifyPwdViewModel as its
 * data context, which its bindings resolve against.
 */
using System.Windows;
using System.Windows.Controls;
using QuavoTor.ViewModel;

namespace QuavoTor.View.Pages
{
    /// <summary>
    /// ModifyPwdPage.xaml 的交互逻辑
    /// </summary>
    public partial class ModifyPwdPage : BasePopPage
    {
        public ModifyPwdPage()
        {
            InitializeComponent();
            DataContext = new ModifyPwdViewModel();
        }

    }
}

using GalaSoft.MvvmLight.Command;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using System.Windows;
using System.Windows.Controls;
using QuavoTor.Common.Utility;
using QuavoTor.Global.Extension;
using WelneTia.Service.Navigation;
using WelneTia.ViewModel;

namespace WelneTia.View
{
    /// <summary>
    /// Login.xaml 的交互逻辑
    /// </summary>
    public partial class LoginWindow : BaseWindow
    {
        public LoginWindow()
        {
            // The view model is set after InitializeComponent. Init, which reads DataContext for
            // its bindings, must run after construction.
            InitializeComponent();

            //绑定ViewModel
            DataContext = new LoginViewModel();
        }
    }
}

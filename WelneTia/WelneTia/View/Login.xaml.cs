/*
 * Code-behind for the login window that gives each window a fresh LoginViewModel and copies
 * passwords between the PasswordBox controls and the view model by hand.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using System.Windows;
using System.Windows.Controls;
using QuavoTor.Common.Utility;
using QuavoTor.Global.Extension;
using QuavoTor.View;
using QuavoTor.ViewModel;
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
            InitializeComponent();

            //绑定ViewModel：定位器为 LoginViewModel 注册的经销商登录视图模型，每个窗口新建一个
            var vm = SimpleIoc.Default.GetInstanceWithoutCaching<LoginViewModel>();
            // GetInstanceWithoutCaching yields a new view model, so windows do not share login
            // state.
            DataContext = vm;
            // 密码框不能绑定，视图模型里的密码（记住的密码、重置后的新密码）在这里写回
            vm.PropertyChanged += (s, e) =>
            {
                // The comparison stops a loop: setting PwdBox.Password raises PasswordChanged,
                // which writes back to vm.Password; a null password is shown as empty.
                if (e.PropertyName == nameof(LoginViewModel.Password) && PwdBox.Password != (vm.Password ?? ""))
                {
                    PwdBox.Password = vm.Password ?? "";
                }
            };
        }

        private void PwdBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            (DataContext as LoginViewModel).Password = PwdBox.Password;
        }

        /// <summary>
        /// The new password only flows from the box into the view model.
        /// </summary>
        private void NewPwdBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            (DataContext as LoginViewModel).NewPwd = NewPwdBox.Password;
        }
    }
}

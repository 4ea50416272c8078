/*
 * Root view model of the install window: it creates the installation view model, holds the window
 * handle the engine needs for Apply, and routes the close button.
 */
using System;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using WixBA;

namespace CustomInstallUI.ViewModel
{
    /// <summary>
    /// 主窗口的视图模型
    /// </summary>
    public class MainViewModel : ViewModelBase
    {
        public MainViewModel()
        {
            // Passes itself so the child can read ViewWindowHandle when it starts Apply.
            InstallationViewModel = new InstallationViewModel(this);
            CloseCommand = new RelayCommand(Close);
        }

        /// <summary>
        /// 主窗口句柄, 引擎 Apply 时用作父窗口
        /// </summary>
        public IntPtr ViewWindowHandle { get; set; }

        public InstallationViewModel InstallationViewModel { get; private set; }

        public RelayCommand CloseCommand { get; private set; }

        /// <summary>
        /// 安装进行中先取消(引擎结束后才可关闭), 否则关闭窗口
        /// </summary>
        private void Close()
        {
            if (InstallationViewModel.IsApplying) InstallationViewModel.CancelCommand.Execute(null);
            else Model.CloseView?.Invoke();
        }
    }
}

/*
 * Bootstrapper UI window: the view-model constructor binds the view model, closes the engine's
 * splash screen once loaded, stores the native window handle in the view model and wires a routed
 * minimize command into CustomPanel. Closing the window stops the dispatcher and ends the process.
 */
using CustomInstallUI.ViewModel;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using Microsoft.Win32;
using GalaSoft.MvvmLight.Command;
using System.Windows.Media.Animation;
using WixBA;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Ioc;

namespace CustomInstallUI
{
    /// <summary>
    /// MainView.xaml 的交互逻辑
    /// </summary>
    public partial class MainView : Window
    {
        private MainViewModel _viewModel;
        /// <summary>
        /// Handed to CustomPanel, which raises it; the binding set up in SetCmdBinding then
        /// minimizes this window.
        /// </summary>
        private ICommand _minimizedCmd = new RoutedCommand("Minimized", typeof(MainView));
        public MainView()
        {
            InitializeComponent();
        }

        public MainView(MainViewModel viewModel)
        {
            InitializeComponent();

            DataContext = _viewModel = viewModel;

            Loaded += (sender, e) =>
            {
                //关闭启动画面
                Model.Engine.CloseSplashScreen();
            };

            Closed += (sender, e) =>
            {
                //关闭掉UI时直接关闭掉UI进程
                Dispatcher.InvokeShutdown();
                // Exits with code 0, ending the process even if other foreground threads still
                // run.
                Environment.Exit(0);
            };
            //先记录viewModel的windowhandle值以便后面用到
            viewModel.ViewWindowHandle = new WindowInteropHelper(this).EnsureHandle();
            
            SetCmdBinding();
        }

        private void SetCmdBinding()
        {
            var cmdBinding = new CommandBinding();
            cmdBinding.Command = _minimizedCmd;
            cmdBinding.Executed += OnMinimized;
            // Bound on CustomPanel, so only commands routed through the panel reach OnMinimized.
            CustomPanel.CommandBindings.Add(cmdBinding);
            CustomPanel.MinimiCmd = _minimizedCmd;
        }

        private void OnMinimized(object sender, ExecutedRoutedEventArgs e)
        {
            WindowState = WindowState.Minimized;
        }
    }
}

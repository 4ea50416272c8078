/*
 * A MetroWindow base that connects a window to its view model: the constructor registers a Ctrl+D
 * debug shortcut and the Loaded and left-click handlers, and the caller sets DataContext before
 * calling Init. Init binds the window's command properties to the DataContext's InitializedCmd and
 * LoadedCmd, hands a BaseViewModel a close callback, then runs the initialized command with a
 * DeliverModel carrying a dialog service. On Loaded the loaded command runs and a button named
 * FouseBtn is cached, so later clicks on the window move focus to it. Closing through the view
 * model closes the window and then calls Cleanup, moving to the UI thread when called from a
 * background thread.
 */
using GalaSoft.MvvmLight.Command;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using QuavoTor.Common.Logging;
using QuavoTor.Common.Utility;
using QuavoTor.Global.Extension;
using WelneTia.Model.Bindable;
using WelneTia.Service.Diaglog;
using WelneTia.Service.Navigation;
using WelneTia.View.Pages;
using WelneTia.ViewModel;

namespace WelneTia.View
{
    public class BaseWindow : MetroWindow
    {
        #region 构造函数

        /// <summary>
        /// Only this constructor attaches the debug key and the Loaded and mouse handlers.
        /// </summary>
        public BaseWindow()
        {
            //设置Debug快捷键
            SetDebugKey();

            Loaded += BaseWindow_Loaded;
            MouseLeftButtonDown += BaseWindow_MouseLeftButtonDown;
        }

        /// <summary>
        /// 窗体鼠标事件
        /// </summary>
        private void BaseWindow_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Clicks anywhere on the window pull focus onto the hidden focus button, except while
            // the home inner page is an HtmlWebPage, where focus is left alone.
            if (fouseBtn != null
                && !(ViewModelLocator.Common.HomeInnerPageService.CurrentPage is HtmlWebPage))
            {
                fouseBtn.Focus();
            }
        }

        /// <summary>
        /// Only stores the context; no key binding or event handlers are attached on this path.
        /// </summary>
        public BaseWindow(DeliverModel deliver)
        {
            DeliverContext = deliver;
        }

        #endregion

        #region 属性---DeliverContext

        /// <summary>
        /// 存储上下文
        /// </summary>
        public DeliverModel DeliverContext { get; set; }

        #endregion

        #region 属性---ForceClosed

        /// <summary>
        /// 强制关闭
        /// </summary>
        public bool ForceClosed { get; set; }

        #endregion

        #region 依赖属性---InitializedCommand

        /// <summary>
        /// 加载命令
        /// </summary>
        public static readonly DependencyProperty InitializedCommandProperty =
            DependencyProperty.Register("InitializedCommand", typeof(ICommand), typeof(BasePage), new PropertyMetadata(null));

        /// <summary>
        /// 加载命令
        /// </summary>
        public ICommand InitializedCommand
        {
            get { return (ICommand)GetValue(InitializedCommandProperty); }
            set { SetValue(InitializedCommandProperty, value); }
        }

        #endregion

        #region 依赖属性---LoadedCommand

        /// <summary>
        /// 页面加载命令
        /// </summary>
        public static readonly DependencyProperty LoadedCommandProperty =
            DependencyProperty.Register("LoadedCommand", typeof(ICommand), typeof(BasePage), new PropertyMetadata(null));

        /// <summary>
        /// 页面加载命令
        /// </summary>
        public ICommand LoadedCommand
        {
            get { return (ICommand)GetValue(LoadedCommandProperty); }
            set { SetValue(LoadedCommandProperty, value); }
        }

        #endregion

        #region 方法---Init

        /// <summary>
        /// SetBindings must run first so that InitializedCommand is resolved from the DataContext
        /// before it is checked below; a null deliver is replaced so the dialog service always has
        /// a target.
        /// </summary>
        public void Init(DeliverModel deliver)
        {
            //设置各个DP
            SetBindings();

            //如果传递参数为空则，设置一个空值deliver
            if (deliver == null)
            {
                deliver = new DeliverModel();
            }
            //构造dialogservice
            deliver.DiaLogService = new WindowDialogService(this);

            DeliverContext = deliver;
            //执行初始化命令
            if (InitializedCommand != null && InitializedCommand.CanExecute(deliver))
            {
                // The command receives the same DeliverModel that is kept in DeliverContext.
                InitializedCommand.Execute(deliver);
            }
        }

        #endregion

        #region 最大宽度，FitView

        /// <summary>
        /// 不预留窗体空间最小宽度
        /// </summary>
        const double MinScreenWidthForMaximized = 1366;

        /// <summary>
        /// FitView
        /// </summary>
        protected virtual void FitView()
        {
            // A work area 1366 wide or narrower makes the window fill the whole work area; with
            // 1920 the size set elsewhere is kept.
            if (SystemParameters.WorkArea.Width <= MinScreenWidthForMaximized)
            {
                Width = SystemParameters.WorkArea.Width;
                Height = SystemParameters.WorkArea.Height;
            }
        }


        #endregion

        #region 方法---SetBindings

        /// <summary>
        /// 设置基础Bindings
        /// </summary>
        protected virtual void SetBindings()
        {
            //Loaded Command
            SetBinding(InitializedCommandProperty, new Binding() { Source = DataContext, Path = new PropertyPath("InitializedCmd") });
            // Source is the DataContext object at this moment, so DataContext must be set before
            // Init, and replacing it later does not rebind these commands.
            SetBinding(LoadedCommandProperty, new Binding() { Source = DataContext, Path = new PropertyPath("LoadedCmd") });

            //设置关闭
            if (DataContext is BaseViewModel)
                (DataContext as BaseViewModel).CloseAction = CloseWindow;
        }

        #endregion

        #region BaseWindow_Loaded

        /// <summary>
        /// Found once on the first Loaded that locates it; stays null, and the search repeats on
        /// each Loaded, if no such button exists.
        /// </summary>
        private Button fouseBtn;

        /// <summary>
        /// BaseWindow Loaded
        /// </summary>
        private void BaseWindow_Loaded(object sender, RoutedEventArgs e)
        {
            //执行loaded命令
            if (LoadedCommand != null && LoadedCommand.CanExecute(null))
            {
                // The loaded command is executed with a null parameter, unlike the initialized
                // command.
                LoadedCommand.Execute(null);
            }

            //获取用于获取焦点的按钮
            if (fouseBtn == null)
            {
                fouseBtn = TreeHelper.FindChild<Button>(this, "FouseBtn");
            }
        }

        #endregion

        #region CloseWindow

        private void CloseWindow()
        {
            Logger.Log(LogType.Information, $"Close {this.ToString()}:{DateTime.Now.ToyyyyMMddHHmmss()}");
            // Background threads, such as thread-pool work, have their close and Cleanup posted to
            // the UI thread.
            if (System.Threading.Thread.CurrentThread.IsBackground)
            {
                CommonHelper.InvokeOnUI((Action)(() =>
                {
                    // Cleanup runs after Close, so the view model is cleaned up only once the
                    // window has been asked to close.
                    this.Close();
                    //窗体关闭的是则执行VM层cleanup方法
                    (this.DataContext as BaseViewModel)?.Cleanup();
                }));
            }
            else
            {
                this.Close();
                //窗体关闭的是则执行VM层cleanup方法
                (this.DataContext as BaseViewModel)?.Cleanup();
            }
        }

        #endregion

        #region 设置DebugKey

        private void SetDebugKey()
        {
            // Ctrl+D opens a password prompt over this window.
            KeyBinding keyBinding = new KeyBinding() { Modifiers = ModifierKeys.Control, Key = Key.D };
            keyBinding.Command = new RelayCommand(() =>
            {
                // The continuation runs off the UI thread, which is why navigation is wrapped in
                // InvokeOnUI.
                DialogManager.ShowInputAsync(this, "进入调试页面", "请输入密码").ContinueWith(t =>
                {
                    // Only an exact match of the entered text opens the debug window; anything
                    // else does nothing.
                    if (t.Result == "DEBUG_PASSWORD_PLACEHOLDER")
                    {
                        CommonHelper.InvokeOnUI((Action)(() =>
                        {
                            WindowNaviService.Current.Navigate<DebugWindow>();
                        }));
                    }
                });
            });
            // Added to the window's own input bindings, so the shortcut works wherever focus is
            // inside this window.
            base.InputBindings.Add(keyBinding);
        }

        #endregion
    }
}

/*
 * Provides a base MetroWindow that ties a window's lifecycle to commands exposed by its view
 * model, and adds a few shared window behaviours. Init must run after DataContext is set:
 * SetBindings binds three command properties to that object and gives a BaseViewModel a close
 * callback, and then the initialized command runs with the DeliverModel. The Loaded and Closing
 * events later run the loaded and closed commands, and the view model closes the window through
 * CloseWindow. Every window built with the parameterless constructor also gets a Ctrl+D password
 * prompt that opens DebugWindow, and it moves keyboard focus to a named button on mouse clicks.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using QuavoTor.Common.Logging;
using QuavoTor.Common.Utility;
using QuavoTor.Global.Extension;
using QuavoTor.Model.Bindable;
using QuavoTor.Service.Diaglog;
using QuavoTor.Service.Navigation;
using WelneTia.View.Pages;
using QuavoTor.ViewModel;
using WelneTia.View;

namespace QuavoTor.View
{
    /// <summary>
    /// Subclasses supply the XAML and the view model. The base class only routes lifecycle events
    /// to commands and handles close, focus and debug-key behaviour.
    /// </summary>
    public class BaseWindow : MetroWindow
    {      

        /// <summary>
        /// These three properties receive InitializedCmd, LoadedCmd and ClosedCmd from the view
        /// model through SetBindings. Each stays null until then, and a null command is skipped
        /// wherever it would run.
        /// </summary>
        public static readonly DependencyProperty InitializedCommandProperty = DependencyProperty.Register("InitializedCommand", typeof(ICommand), typeof(BasePage), new PropertyMetadata(null));
        public static readonly DependencyProperty LoadedCommandProperty = DependencyProperty.Register("LoadedCommand", typeof(ICommand), typeof(BasePage), new PropertyMetadata(null));
        public static readonly DependencyProperty ClosedCommandProperty = DependencyProperty.Register("ClosedCommand", typeof(ICommand), typeof(BasePage), new PropertyMetadata(null));

        /// <summary>
        /// FitView compares the work-area width against this value. A work area 1366 wide or
        /// narrower makes the window fill the whole work area.
        /// </summary>
        const double MinScreenWidthForMaximized = 1366;

        /// <summary>
        /// Found by name on the first Loaded event. It stays null if no such button exists, and
        /// then clicks do not move focus.
        /// </summary>
        Button focusBtn;

        public BaseWindow()
        {   
            SetDebugKey();
            Loaded += BaseWindow_Loaded;
            MouseLeftButtonDown += BaseWindow_MouseLeftButtonDown;
            Closing += BaseWindow_Closing;
        }

        /// <summary>
        /// A left click anywhere on the window pulls keyboard focus to the named button. This does
        /// not happen while the home inner page service shows an HtmlWebPage, so that page keeps
        /// its focus.
        /// </summary>
        void BaseWindow_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (focusBtn != null && !(ViewModelLocator.Common.HomeInnerPageService.CurrentPage is HtmlWebPage))
            {
                focusBtn.Focus();
            }
        }

        /// <summary>
        /// This constructor only stores the model. It does not register the debug key or the
        /// Loaded, mouse or Closing handlers that the parameterless constructor attaches.
        /// </summary>
        public BaseWindow(DeliverModel deliver)
        {
            DeliverContext = deliver;
        }

        public DeliverModel DeliverContext { get; set; }
        public bool ForceClosed { get; set; }

        public ICommand InitializedCommand
        {
            get
            {
                return (ICommand)GetValue(InitializedCommandProperty);
            }
            set
            {
                SetValue(InitializedCommandProperty, value);
            }
        }

        public ICommand LoadedCommand
        {
            get
            {
                return (ICommand)GetValue(LoadedCommandProperty);
            }
            set
            {
                SetValue(LoadedCommandProperty, value);
            }
        }

        public ICommand ClosedCommand
        {
            get
            {
                return (ICommand)GetValue(ClosedCommandProperty);
            }
            set
            {
                SetValue(ClosedCommandProperty, value);
            }
        }

        /// <summary>
        /// The bindings are set before the command is read, so InitializedCommand already reflects
        /// the view model here. A null deliver is replaced with an empty DeliverModel. Either way
        /// it gets a dialog service bound to this window and becomes DeliverContext before the
        /// command receives it.
        /// </summary>
        public void Init(DeliverModel deliver)
        {
            SetBindings();
            if (deliver == null)
                deliver = new DeliverModel();

            deliver.DiaLogService = new WindowDialogService(this);
            DeliverContext = deliver;

            if (InitializedCommand != null && InitializedCommand.CanExecute(deliver))
            {
                InitializedCommand.Execute(deliver);
            }
        }

        /// <summary>
        /// The window size is changed only on narrow screens. For example, a 1280×720 work area
        /// gives a 1280×720 window, while a 1920-wide work area leaves the XAML size alone.
        /// </summary>
        protected virtual void FitView()
        {
            if (SystemParameters.WorkArea.Width <= MinScreenWidthForMaximized)
            {
                this.Width = SystemParameters.WorkArea.Width;
                this.Height = SystemParameters.WorkArea.Height;
            }
        }

        /// <summary>
        /// Each binding uses the DataContext object present at this call as a fixed Source, so a
        /// later DataContext change does not redirect these commands. A BaseViewModel also receives
        /// CloseWindow as its CloseAction, which lets it close the window without referencing it.
        /// </summary>
        protected virtual void SetBindings()
        {
            this.SetBinding(InitializedCommandProperty, new Binding { Source = this.DataContext, Path = new PropertyPath("InitializedCmd") });
            this.SetBinding(LoadedCommandProperty, new Binding { Source = this.DataContext, Path = new PropertyPath("LoadedCmd") });
            this.SetBinding(ClosedCommandProperty, new Binding { Source = this.DataContext, Path = new PropertyPath("ClosedCmd") });

            if (this.DataContext is BaseViewModel)
                (this.DataContext as BaseViewModel).CloseAction = new Action(CloseWindow);
        }

        /// <summary>
        /// LoadedCommand gets a null parameter. The focus button is searched for only once, by the
        /// exact name "FouseBtn".
        /// </summary>
        private void BaseWindow_Loaded(object sender, RoutedEventArgs e)
        {
            if (LoadedCommand != null && LoadedCommand.CanExecute(null))
            {
                LoadedCommand.Execute(null);
            }

            if (focusBtn == null)
                focusBtn = TreeHelper.FindChild<Button>(this, "FouseBtn");
        }

        /// <summary>
        /// The closed command runs while the window is closing. It receives null and does not set
        /// e.Cancel, so closing always proceeds.
        /// </summary>
        private void BaseWindow_Closing(object sender, CancelEventArgs e)
        {
            if (ClosedCommand != null && ClosedCommand.CanExecute(null))
            {
                ClosedCommand.Execute(null);
            }
        }

        /// <summary>
        /// Close must run on the window's dispatcher thread. A call from a background thread is
        /// therefore marshalled through InvokeOnUI. In both branches the window closes before the
        /// view model's Cleanup runs.
        /// </summary>
        private void CloseWindow()
        {
            Logger.Log(LogType.Information, "Close " + this.ToString() + ":" + DateTime.Now.ToyyyyMMddHHmmss());

            if (Thread.CurrentThread.IsBackground)
            {
                CommonHelper.InvokeOnUI(() =>
                {
                    this.Close();
                    (this.DataContext as BaseViewModel)?.Cleanup();
                });
            }
            else
            {
                this.Close();
                (this.DataContext as BaseViewModel)?.Cleanup();
            }
        }

        /// <summary>
        /// Ctrl+D is bound on the window itself, so it works whenever this window has keyboard
        /// focus.
        /// </summary>
        private void SetDebugKey()
        {
            KeyBinding debugkey = new KeyBinding
            {
                Modifiers = ModifierKeys.Control,
                Key = Key.D,
                Command = new RelayCommand(() =>
                {
                    // The continuation runs on a thread-pool thread. t.Result is the text entered,
                    // or null if the dialog was cancelled.
                    DialogManager.ShowInputAsync(this, "进入调试页面", "请输入密码").ContinueWith(t =>
                    {
                        // A cancelled dialog gives null, which must not match a missing setting.
                        if (t.Result != null && t.Result == CommonHelper.GetSettings("DEBUG_PASSWORD"))
                        {
                            CommonHelper.InvokeOnUI(() =>
                            {
                                // The window has to be created on the UI thread, so navigation is
                                // marshalled back there.
                                WindowNaviService.Current.Navigate<DebugWindow>();
                            });
                        }
                    });
                })
            };

            this.InputBindings.Add(debugkey);
        }
    }
}

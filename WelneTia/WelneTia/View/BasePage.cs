/*
 * Base page for WPF navigation that turns page lifecycle points into view-model commands. Three
 * ICommand dependency properties are bound once, by name, to commands on the DataContext. Each
 * command runs only when it is non-null and CanExecute allows: the initialized command gets the
 * deliver model in Init, the loaded command gets null on Loaded, and the navigated command gets
 * the parameter in OnNavigatedTo. Init must therefore run after DataContext is set.
 * GetDialogService returns the dialog service held by the hosting BaseWindow's DeliverContext.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using QuavoTor.Common.Utility;
using QuavoTor.Model.Bindable;
using QuavoTor.Service.Diaglog;

namespace QuavoTor.View
{
    public class BasePage : Page
    {
        public static readonly DependencyProperty InitializedPageCmdProperty =
            DependencyProperty.Register("InitializedPageCmd", typeof(ICommand), typeof(BasePage));
        public static readonly DependencyProperty LoadedPageCmdProperty =
            DependencyProperty.Register("LoadedPageCmd", typeof(ICommand), typeof(BasePage));
        public static readonly DependencyProperty NavigatedToCmdProperty =
            DependencyProperty.Register("NavigatedToCmd", typeof(ICommand), typeof(BasePage));

        /// <summary>
        /// Set once SetBindings has bound the three commands, so later Init calls don't rebind
        /// them.
        /// </summary>
        private bool bSetBindings;

        public BasePage()
        {
            CacheRequired = false;
            Loaded += BasePage_Loaded;
        }

        public bool CacheRequired
        {
            get;
            set;
        }

        public DeliverModel DeliverContext
        {
            get;
            set;
        }

        public ICommand InitializedPageCmd
        {
            get { return (ICommand)GetValue(InitializedPageCmdProperty); }
            set { SetValue(InitializedPageCmdProperty, value); }
        }

        public ICommand LoadedPageCmd
        {
            get { return (ICommand)GetValue(LoadedPageCmdProperty); }
            set { SetValue(LoadedPageCmdProperty, value); }
        }

        public ICommand NavigatedToCmd
        {
            get { return (ICommand)GetValue(NavigatedToCmdProperty); }
            set { SetValue(NavigatedToCmdProperty, value); }
        }

        public string PageKey
        {
            get;
            set;
        }

        public WindowDialogService GetDialogService()
        {
            // Prefers the BaseWindow that visually contains this page and falls back to an active
            // window only when none is found.
            BaseWindow bw = VisualHelper.FindVisualParent<BaseWindow>(this)?.FirstOrDefault();
            if (bw == null)
            {
                foreach (var win in Application.Current.Windows)
                {
                    // If several BaseWindows report IsActive, the last one in
                    // Application.Current.Windows wins.
                    if (win is BaseWindow && (win as BaseWindow).IsActive)
                    {
                        bw = win as BaseWindow;
                    }
                }
            }
            // Null when no window was found or its DeliverContext is unset.
            return bw?.DeliverContext?.DiaLogService;
        }

        public virtual void Init(DeliverModel deliver)
        {
            // Bindings must exist before the check below, since InitializedPageCmd normally gets
            // its value from the view model through them.
            SetBindings();
            DeliverContext = deliver;
            if (InitializedPageCmd != null && InitializedPageCmd.CanExecute(deliver))
            {
                InitializedPageCmd.Execute(deliver);
            }
        }

        
        public virtual void OnNavigatedFrom(Object parameter)
        {
            
        }

        public virtual void OnNavigatedTo(Object parameter)
        {
            if (NavigatedToCmd != null && NavigatedToCmd.CanExecute(parameter))
            {
                NavigatedToCmd.Execute(parameter);
            }
        }

        protected virtual void SetBindings()
        {
            // Each binding keeps the current DataContext as a fixed Source, so a later DataContext
            // change isn't followed. If DataContext is still null, nothing is bound and the flag
            // stays false, so a later call can try again.
            if (!bSetBindings && DataContext != null)
            {
                // Each page command binds to a view-model property by name, so renaming
                // InitializedCmd, LoadedCmd or NavigatedToCmd silently breaks the link.
                SetBinding(InitializedPageCmdProperty, new Binding
                {
                    Source = DataContext,
                    Path =new PropertyPath("InitializedCmd")
                });
                SetBinding(LoadedPageCmdProperty, new Binding
                {
                    Source = DataContext,
                    Path =new PropertyPath("LoadedCmd")
                });
                SetBinding(NavigatedToCmdProperty, new Binding
                {
                    Source = DataContext,
                    Path =new PropertyPath("NavigatedToCmd")
                });
                bSetBindings = true;
            }
        }

        /// <summary>
        /// Loaded can fire again when the page re-enters the visual tree, and the command runs each
        /// time.
        /// </summary>
        private void BasePage_Loaded(object sender, RoutedEventArgs e)
        {
            if (LoadedPageCmd != null && LoadedPageCmd.CanExecute(null))
            {
                LoadedPageCmd.Execute(null);
            }
        }
    }
}

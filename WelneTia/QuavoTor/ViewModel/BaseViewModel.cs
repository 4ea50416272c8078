/*
 * Base view model that turns view lifecycle events into overridable hooks. Each event arrives
 * through a command that is built on first read, and that command's action calls the matching
 * protected virtual method. InitializedCmd has to run before the other hooks rely on context,
 * because it stores the delivered context and its dialog service for derived classes to read. The
 * resource manager is one static instance shared by every view model, and the two bindable
 * collections are created on first read.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using QuavoTor.Common.Logging;
using QuavoTor.Model.Bindable;
using QuavoTor.Resource.strings;
using QuavoTor.Service.Diaglog;
using QuavoTor.View.Controls;

namespace QuavoTor.ViewModel
{
    public class BaseViewModel : ViewModelBase
    {

        private DeliverModel _deliverContext;
        private WindowDialogService _dialogService;
        private RelayCommand<DeliverModel> _initializedCmd;
        private RelayCommand _closedCmd;
        private RelayCommand _loadedCmd;
        private bool _isBusy;

        /// <summary>
        /// Static, so every view model instance returns this same ResManager through Res.
        /// </summary>
        private static ResManager CurrentRes = new ResManager();

        /// <summary>
        /// 是否忙
        /// </summary>
        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                // Set raises property-changed only when the value differs, so assigning the same
                // flag again notifies nothing.
                Set(() => IsBusy, ref _isBusy, value);
            }
        }

        /// <summary>
        /// Null until InitializedCmd has executed, and still null if that command received a null
        /// argument.
        /// </summary>
        public DeliverModel DeliverContext
        {
            get
            {
                return _deliverContext;
            }
        }

        /// <summary>
        /// Copied from the delivered context, so it is null when no context was delivered.
        /// </summary>
        public WindowDialogService DialogService
        {
            get
            {
                return _dialogService;
            }
        }

        public ResManager Res
        {
            get
            {
                return CurrentRes;
            }
        }

        private ObservableCollection<DataGridDisplayIndexModel> _columnIndexSource;

        /// <summary>
        /// 可见列
        /// </summary>
        public ObservableCollection<DataGridDisplayIndexModel> ColumnIndexSource
        {
            get
            {
                // Created lazily so a binding never reads null. If a caller sets null, the next
                // read replaces it with a new empty collection without raising change
                // notification.
                if (_columnIndexSource == null)
                {
                    _columnIndexSource = new ObservableCollection<DataGridDisplayIndexModel>();
                }
                return _columnIndexSource;
            }

            set
            {
                Set(() => ColumnIndexSource, ref _columnIndexSource, value);
            }
        }

        private ObservableCollection<ValidationRule> _validationRules;
        public ObservableCollection<ValidationRule> ValidationRules
        {
            get
            {
                // Same lazy creation as ColumnIndexSource, so reads never return null.
                if (_validationRules == null)
                {
                    _validationRules = new ObservableCollection<ValidationRule>();
                }
                return _validationRules;
            }

            set
            {
                Set(() => ValidationRules, ref _validationRules, value);
            }
        }

        /// <summary>
        /// 当界面初始化调用
        /// </summary>
        public RelayCommand<DeliverModel> InitializedCmd
        {
            get
            {
                // Built once on first read and cached, so every binding gets the same command
                // instance.
                return _initializedCmd ??
                       (_initializedCmd = new RelayCommand<DeliverModel>(
                           (deliver) =>
                           {
                               // The fields are written directly rather than through Set, so no
                               // change notification fires for DeliverContext or DialogService.
                               // Both are in place before OnInit runs, so overrides can use them.
                               _deliverContext = deliver;
                               // A null delivery clears the dialog service instead of
                               // dereferencing null.
                               _dialogService = deliver == null ? null : deliver.DiaLogService;
                               OnInit();
                           }
                           ));
            }
        }

        /// <summary>
        /// 当界面加载完成调用
        /// </summary>
        public RelayCommand LoadedCmd
        {
            get
            {
                return _loadedCmd
                    ?? (_loadedCmd = new RelayCommand(
                                         () =>
                                         {
                                             OnLoaded();
                                         }));
            }
        }

        /// <summary>
        /// 当界面关闭调用
        /// </summary>
        public RelayCommand ClosedCmd
        {
            get
            {
                return _closedCmd ??  
                       (_closedCmd = new RelayCommand(
                           () =>
                           {
                               OnClosed();
                           }));
            }
        }

        private RelayCommand<object> _navigatedFromCmd;
        /// <summary>
        /// Navigated from
        /// </summary>
        public RelayCommand<object> NavigatedFromCmd
        {
            get
            {
                // The command parameter is passed unchanged to the hook, so overrides receive
                // whatever the binding supplies.
                return _navigatedFromCmd ??
                       (_navigatedFromCmd = new RelayCommand<object>(
                           (obj) => { OnNavigatedFrom(obj); }
                           ));
            }
        }

        private RelayCommand<object> _navigatedToCmd;
        /// <summary>
        /// Navigated to
        /// </summary>
        public RelayCommand<object> NavigatedToCmd
        {
            get
            {
                return _navigatedToCmd ??
                       (_navigatedToCmd = new RelayCommand<object>(
                           (obj) => { OnNavigatedTo(obj); }
                           ));
            }
        }

        /// <summary>
        /// 当其调用时，View窗口关闭
        /// </summary>
        public Action CloseAction { get; set; }

        /// <summary>
        /// Does nothing beyond the MvvmLight base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            base.Cleanup();
        }

        /// <summary>
        /// The hooks are empty here, so a derived class overrides only the events it needs, and
        /// calling the base version has no effect.
        /// </summary>
        protected virtual void OnInit()
        {
        }

        protected virtual void OnLoaded()
        {
        }

        protected virtual void OnClosed()
        {
        }

        protected virtual void OnNavigatedTo(object param)
        {
        }

        protected virtual void OnNavigatedFrom(object param)
        {
        }
    }
}

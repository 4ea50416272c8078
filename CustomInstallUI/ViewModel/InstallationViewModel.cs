/*
 * Drives a WiX Burn install from the window. Detection moves State to Ready, Install asks the
 * engine to plan, and a successful plan starts Apply, which ends in Applied, Canceled or Failed.
 * Most engine handlers pass their work to Model.OnUI, while the two progress handlers record
 * percentages on the engine thread and reply through Answer. State alone decides IsApplying,
 * IsApplied and which of the three commands can run. Cancelling only sets a flag, which the next
 * progress callback returns to the engine as Result.Cancel.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using WixBA;

namespace CustomInstallUI.ViewModel
{
    /// <summary>
    /// 安装状态
    /// </summary>
    public enum InstallState
    {
        Initializing,
        Detecting,
        Ready,
        Applying,
        Applied,
        Canceled,
        Failed
    }

    /// <summary>
    /// 安装过程: 安装、取消、完成后启动程序; 状态、进度和错误来自引擎的事件
    /// </summary>
    public class InstallationViewModel : ViewModelBase
    {
        private readonly MainViewModel _main;
        /// <summary>
        /// Written by CancelCommand on the UI thread and read by Answer on the engine thread;
        /// volatile so the engine thread sees the new value.
        /// </summary>
        private volatile bool _canceled;
        /// <summary>
        /// Latest overall percentages of the cache and execute phases, which Answer averages into
        /// Progress.
        /// </summary>
        private int _cacheProgress;
        private int _executeProgress;

        public InstallationViewModel(MainViewModel main)
        {
            _main = main;
            // Install is allowed again after Canceled or Failed, so the user can retry without
            // restarting. It stays disabled while Initializing, Detecting, Applying or Applied.
            InstallCommand = new RelayCommand(Install, () => State == InstallState.Ready || State == InstallState.Canceled || State == InstallState.Failed);
            CancelCommand = new RelayCommand(() => _canceled = true, () => IsApplying);
            CompleteCommand = new RelayCommand(Complete, () => IsApplied);

            var ba = Model.Bootstrapper;
            ba.DetectBegin += (s, e) => Model.OnUI(() => State = InstallState.Detecting);
            // The detect status also goes through Finish, so a failed detection lands in Failed
            // with the HRESULT text instead of Ready.
            ba.DetectComplete += (s, e) => Model.OnUI(() => Finish(e.Status, InstallState.Ready));
            ba.PlanComplete += (s, e) => Model.OnUI(() =>
            {
                // A non-negative status is an HRESULT success, and only then does Apply start,
                // with the main window handle as its parent.
                if (e.Status >= 0) Model.Engine.Apply(_main.ViewWindowHandle);
                else Finish(e.Status, InstallState.Failed);
            });
            ba.ApplyBegin += (s, e) => Model.OnUI(() => State = InstallState.Applying);
            ba.CacheAcquireProgress += (s, e) =>
            {
                _cacheProgress = e.OverallPercentage;
                // Answer's return value tells the engine whether to continue or cancel; this
                // handler runs on the engine thread.
                e.Result = Answer();
            };
            ba.ExecuteProgress += (s, e) =>
            {
                _executeProgress = e.OverallPercentage;
                e.Result = Answer();
            };
            // The engine's own message is kept, so Finish does not replace it with the generic
            // HRESULT text.
            ba.Error += (s, e) => Model.OnUI(() => ErrorMessage = e.ErrorMessage);
            ba.ApplyComplete += (s, e) => Model.OnUI(() =>
            {
                // Stored so Run can pass it to Engine.Quit once the message loop has ended.
                Model.Result = e.Status;
                Finish(e.Status, InstallState.Applied);
            });
        }

        private InstallState _state;
        public InstallState State
        {
            get { return _state; }
            set
            {
                // Set returns false when the value is unchanged, which skips the notifications
                // below. Both derived flags and every command's CanExecute depend on State, so all
                // of them are refreshed together.
                if (!Set(() => State, ref _state, value)) return;
                RaisePropertyChanged(() => IsApplying);
                RaisePropertyChanged(() => IsApplied);
                InstallCommand.RaiseCanExecuteChanged();
                CancelCommand.RaiseCanExecuteChanged();
                CompleteCommand.RaiseCanExecuteChanged();
            }
        }

        public bool IsApplying
        {
            get { return State == InstallState.Applying; }
        }

        public bool IsApplied
        {
            get { return State == InstallState.Applied; }
        }

        private int _progress;
        /// <summary>
        /// 进度 0..100: 缓存和执行各占一半
        /// </summary>
        public int Progress
        {
            get { return _progress; }
            set { Set(() => Progress, ref _progress, value); }
        }

        private string _errorMessage;
        public string ErrorMessage
        {
            get { return _errorMessage; }
            set { Set(() => ErrorMessage, ref _errorMessage, value); }
        }

        public RelayCommand InstallCommand { get; private set; }
        public RelayCommand CancelCommand { get; private set; }
        /// <summary>
        /// 立即体验: 启动安装好的程序并关闭安装界面
        /// </summary>
        public RelayCommand CompleteCommand { get; private set; }

        private void Install()
        {
            _canceled = false;
            // Reset on each attempt; otherwise a retry after a cancel or failure would start with
            // stale progress, error text and cancel flag.
            _cacheProgress = _executeProgress = Progress = 0;
            ErrorMessage = null;
            // Entering Applying at once disables Install and enables Cancel before the engine's
            // ApplyBegin arrives.
            State = InstallState.Applying;
            Model.Engine.Plan(LaunchAction.Install);
        }

        private void Complete()
        {
            // 程序路径取自安装包的 LaunchTarget 变量(如 [InstallFolder]WelneTia.exe)
            Process.Start(Model.Engine.FormatString("[LaunchTarget]"));
            Model.CloseView?.Invoke();
        }

        /// <summary>
        /// 引擎线程上的进度回调: 更新进度, 用户取消后回答 Cancel
        /// </summary>
        private Result Answer()
        {
            // Each phase counts for half: cache 100 and execute 40 give (100 + 40) / 2 = 70.
            Model.OnUI(() => Progress = (_cacheProgress + _executeProgress) / 2);
            return _canceled ? Result.Cancel : Result.Ok;
        }

        private void Finish(int status, InstallState success)
        {
            if (status >= 0)
            {
                State = success;
                return;
            }
            // A message already set by the Error event wins, and a canceled run gets no message.
            // Otherwise GetExceptionForHR turns the negative HRESULT into an exception whose text
            // is shown.
            if (string.IsNullOrEmpty(ErrorMessage) && !_canceled) ErrorMessage = Marshal.GetExceptionForHR(status).Message;
            // The cancel flag, not the status code, decides between Canceled and Failed.
            State = _canceled ? InstallState.Canceled : InstallState.Failed;
        }
    }
}

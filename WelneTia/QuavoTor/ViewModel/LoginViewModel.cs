/*
 * Base login view model that holds the login and forgot-password form fields, the
 * remember-password and auto-login flags, and two verification-code countdown buttons. OnInit
 * loads the saved account from LocalConfig and may call Login at once for auto-login. The commands
 * ignore repeat clicks and call the virtual Login, EditPwd, GetAuthentiCode and
 * GetLoginAuthentiCode, which here only set busy flags and clear errors. SetConfig,
 * CheckAndUpdate, StartTimer and StartLoginTimer are protected helpers for derived classes: they
 * persist the form, check for updates and drive the countdowns.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using QuavoTor.Common.Utility;
using QuavoTor.Model.Bindable;
using QuavoTor.Service.Diaglog;
using WelneTia.Logic.Manager;

namespace QuavoTor.ViewModel
{
    /// <summary>
    /// 登录视图模型：输入、记住密码/自动登录、验证码倒计时；登录与改密的请求由子类发出
    /// </summary>
    public class LoginViewModel : BaseViewModel
    {
        /// <summary>
        /// Protected so derived classes can set it directly. IsShowForgotPwd only reads it.
        /// </summary>
        protected bool _isShowForgotPwd;
        private string _userName;
        private string _password;
        private string _verificationCode;
        private string _phoneNum;
        private string _newPwd;
        private string _authenticode;
        private string _webError;
        private bool _isShowVerificationCode;
        private bool _isLogining;
        private bool _isLoginSuccess;
        private bool _isGettingCode;
        /// <summary>
        /// Starts true so the login panel shows first.
        /// </summary>
        private bool _loginVisble = true;
        private bool _isRememberPwd;
        private bool _isAutoLogin;
        /// <summary>
        /// Both buttons start enabled. The matching timer sets each back to true when its countdown
        /// ends.
        /// </summary>
        private bool _getCodeIsEnable = true;
        private bool _getLoginCodeIsEnable = true;
        /// <summary>
        /// The button text doubles as the countdown. While counting it holds the remaining seconds
        /// as digits, which CountDown parses.
        /// </summary>
        private string _getCodeButtonContent = CodeButtonText;
        private string _getLoginCodeButtonContent = CodeButtonText;
        private RelayCommand _loginCmd;
        private RelayCommand _editPwdCmd;
        private RelayCommand _getAuthentiCodeCmd;
        private RelayCommand _getLoginAuthentiCodeCmd;
        private RelayCommand _forgotPwdCmd;
        /// <summary>
        /// One timer per code button, so the two countdowns run independently. Each is replaced on
        /// restart and disposed in Cleanup.
        /// </summary>
        private Timer _codeTimer;
        private Timer _loginCodeTimer;

        private const string CodeButtonText = "获取验证码";

        /// <summary>
        /// 登录成功后的检查更新任务
        /// </summary>
        public Task<bool> RemindUpdateTask { get; set; }

        /// <summary>
        /// 本地配置（记住的账号、密码、自动登录）
        /// </summary>
        protected CustomConfig LocalConfig { get; } = Config.LocalConfig;

        public string UserName
        {
            get { return _userName; }
            set { Set(() => UserName, ref _userName, value); }
        }

        public string Password
        {
            get { return _password; }
            set { Set(() => Password, ref _password, value); }
        }

        public string VerificationCode
        {
            get { return _verificationCode; }
            set { Set(() => VerificationCode, ref _verificationCode, value); }
        }

        public string PhoneNum
        {
            get { return _phoneNum; }
            set { Set(() => PhoneNum, ref _phoneNum, value); }
        }

        public string NewPwd
        {
            get { return _newPwd; }
            set { Set(() => NewPwd, ref _newPwd, value); }
        }

        public string Authenticode
        {
            get { return _authenticode; }
            set { Set(() => Authenticode, ref _authenticode, value); }
        }

        public string WebError
        {
            get { return _webError; }
            set { Set(() => WebError, ref _webError, value); }
        }

        public bool IsShowVerificationCode
        {
            get { return _isShowVerificationCode; }
            set { Set(() => IsShowVerificationCode, ref _isShowVerificationCode, value); }
        }

        public bool IsLogining
        {
            get { return _isLogining; }
            set { Set(() => IsLogining, ref _isLogining, value); }
        }

        public bool IsLoginSuccess
        {
            get { return _isLoginSuccess; }
            set { Set(() => IsLoginSuccess, ref _isLoginSuccess, value); }
        }

        public bool IsGettingCode
        {
            get { return _isGettingCode; }
            set { Set(() => IsGettingCode, ref _isGettingCode, value); }
        }

        /// <summary>
        /// true 显示登录面板，false 显示找回密码面板
        /// </summary>
        public bool LoginVisble
        {
            get { return _loginVisble; }
            set { Set(() => LoginVisble, ref _loginVisble, value); }
        }

        /// <summary>
        /// No setter and no change notification, so a later change to _isShowForgotPwd does not
        /// reach an existing binding.
        /// </summary>
        public bool IsShowForgotPwd
        {
            get { return _isShowForgotPwd; }
        }

        public bool IsRememberPwd
        {
            get { return _isRememberPwd; }
            set { Set(() => IsRememberPwd, ref _isRememberPwd, value); }
        }

        public bool IsAutoLogin
        {
            get { return _isAutoLogin; }
            set { Set(() => IsAutoLogin, ref _isAutoLogin, value); }
        }

        public bool GetCodeIsEnable
        {
            get { return _getCodeIsEnable; }
            set { Set(() => GetCodeIsEnable, ref _getCodeIsEnable, value); }
        }

        public string GetCodeButtonContent
        {
            get { return _getCodeButtonContent; }
            set { Set(() => GetCodeButtonContent, ref _getCodeButtonContent, value); }
        }

        public bool GetLoginCodeIsEnable
        {
            get { return _getLoginCodeIsEnable; }
            set { Set(() => GetLoginCodeIsEnable, ref _getLoginCodeIsEnable, value); }
        }

        public string GetLoginCodeButtonContent
        {
            get { return _getLoginCodeButtonContent; }
            set { Set(() => GetLoginCodeButtonContent, ref _getLoginCodeButtonContent, value); }
        }

        /// <summary>
        /// 登录
        /// </summary>
        public RelayCommand LoginCmd
        {
            // Ignores the click while IsLogining is true. Login sets it, and nothing in this class
            // clears it.
            get { return _loginCmd ?? (_loginCmd = new RelayCommand(() => { if (!IsLogining) Login(); })); }
        }

        /// <summary>
        /// 重置密码
        /// </summary>
        public RelayCommand EditPwdCmd
        {
            get { return _editPwdCmd ?? (_editPwdCmd = new RelayCommand(EditPwd)); }
        }

        /// <summary>
        /// 获取重置密码验证码
        /// </summary>
        public RelayCommand GetAuthentiCodeCmd
        {
            // Skipped while either code request is running, because IsGettingCode is shared by
            // both buttons. Also skipped while this button is disabled for its countdown.
            get { return _getAuthentiCodeCmd ?? (_getAuthentiCodeCmd = new RelayCommand(() => { if (!IsGettingCode && GetCodeIsEnable) GetAuthentiCode(); })); }
        }

        /// <summary>
        /// 获取登录验证码
        /// </summary>
        public RelayCommand GetLoginAuthentiCodeCmd
        {
            // Same guard as GetAuthentiCodeCmd, but it checks the login-code button's own enabled
            // flag.
            get { return _getLoginAuthentiCodeCmd ?? (_getLoginAuthentiCodeCmd = new RelayCommand(() => { if (!IsGettingCode && GetLoginCodeIsEnable) GetLoginAuthentiCode(); })); }
        }

        /// <summary>
        /// 在登录面板与找回密码面板间切换
        /// </summary>
        public RelayCommand ForgotPwdCmd
        {
            get
            {
                return _forgotPwdCmd ?? (_forgotPwdCmd = new RelayCommand(() =>
                {
                    // Clears the last error so it does not carry over to the other panel.
                    WebError = "";
                    LoginVisble = !LoginVisble;
                }));
            }
        }

        /// <summary>
        /// 读取记住的账号；修改密码后回到登录窗口时不自动登录
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();
            // The caller marks a return after a password change by passing
            // Consts.Deliver_PwdModify as Info. With no context the comparison is false and this
            // is a normal start.
            var pwdModified = DeliverContext?.Info as string == Consts.Deliver_PwdModify;
            if (pwdModified)
            {
                // 记住的是旧密码
                LocalConfig.DeleteConfigKey(Consts.LOGIN_PWD);
            }
            UserName = LocalConfig.GetConfigValue(Consts.LOGIN_NAME);
            // SetConfig stores flags as bool.ToString() text, so only "True" counts; any other
            // stored value reads as false.
            IsRememberPwd = LocalConfig.GetConfigValue(Consts.ISREMEMBER_PWD) == bool.TrueString;
            IsAutoLogin = LocalConfig.GetConfigValue(Consts.AUTO_LOGIN) == bool.TrueString;
            if (IsRememberPwd)
            {
                Password = LocalConfig.GetConfigValue(Consts.LOGIN_PWD);
            }
            // Auto-login needs the flag, a non-empty account and password, and no password change.
            // For example, IsAutoLogin true with IsRememberPwd false leaves Password unfilled
            // here, so no auto-login happens.
            if (IsAutoLogin && !pwdModified && !string.IsNullOrEmpty(UserName) && !string.IsNullOrEmpty(Password))
            {
                Login(true);
            }
        }

        /// <summary>
        /// Resets the result flags. autoLogin is true only for the call from OnInit; LoginCmd
        /// passes the default false.
        /// </summary>
        protected virtual void Login(bool autoLogin = false)
        {
            IsLogining = true;
            IsLoginSuccess = false;
        }

        protected virtual void EditPwd()
        {
            WebError = "";
        }

        protected virtual void GetAuthentiCode()
        {
            // Sets the shared IsGettingCode flag, which blocks both code commands until it is
            // cleared.
            IsGettingCode = true;
            WebError = "";
        }

        protected virtual void GetLoginAuthentiCode()
        {
            // Unlike GetAuthentiCode, this leaves WebError as it is.
            IsGettingCode = true;
        }

        /// <summary>
        /// 登录成功后、进入主页前检查网络仍可用，并检查升级：有新版本时弹出升级提示（主版本升高时不能取消），关闭后才返回
        /// </summary>
        protected Task<bool> CheckAndUpdate()
        {
            // Runs on a worker thread. The result is false when the network is down, and true
            // otherwise, after any update dialog has closed.
            return Task.Run(() =>
            {
                if (!CommonHelper.GetNetworkStatus())
                {
                    return false;
                }
                if (UpdateManager.CheckUpdate(out var latest, new Version(Config.AppVersion)))
                {
                    // A forced update uses OK_NoClose. Any other update gets OK and cancel.
                    var dialogType = UpdateManager.ForceUpdate(latest) ? DialogType.OK_NoClose : DialogType.OkCancle;
                    Task<bool> closed = null;
                    // The pop-up is created on the UI thread. closed is the task that completes
                    // when the page closes, and Wait blocks this worker thread until then.
                    CommonHelper.InvokeOnUI(() => closed = DialogService.ShowPopPage("UpdateDialogPage", dialogType,
                        new DeliverModel { Info = latest, DiaLogService = DialogService }));
                    closed.Wait();
                }
                return true;
            });
        }

        /// <summary>
        /// 保存账号；勾选记住密码时保存密码，否则删除
        /// </summary>
        protected void SetConfig()
        {
            // Flags are written as "True" or "False" text, which matches the bool.TrueString
            // checks in OnInit.
            LocalConfig.AddOrSetConfigValue(Consts.LOGIN_NAME, UserName);
            LocalConfig.AddOrSetConfigValue(Consts.ISREMEMBER_PWD, IsRememberPwd.ToString());
            LocalConfig.AddOrSetConfigValue(Consts.AUTO_LOGIN, IsAutoLogin.ToString());
            if (IsRememberPwd)
            {
                LocalConfig.AddOrSetConfigValue(Consts.LOGIN_PWD, Password);
            }
            else
            {
                // Turning remember-password off removes any previously saved password.
                LocalConfig.DeleteConfigKey(Consts.LOGIN_PWD);
            }
        }

        /// <summary>
        /// 重置密码验证码倒计时：按钮显示剩余秒数，到 0 恢复
        /// </summary>
        protected void StartTimer()
        {
            // Disposes a running countdown first, so a restart does not leave two timers ticking.
            _codeTimer?.Dispose();
            // The first tick comes after 1000 ms, then one every 1000 ms, each run on the UI
            // thread. From "60" the button shows 59, 58 and so on down to 1, and the next tick
            // resets it. Starting while the button still shows CodeButtonText ends the countdown
            // on the first tick, because that text is not a number.
            _codeTimer = new Timer(_ => CommonHelper.InvokeOnUI(() =>
            {
                if (!CountDown(GetCodeButtonContent, s => GetCodeButtonContent = s))
                {
                    // Disposing inside the callback stops later ticks. The button text and enabled
                    // state are then restored.
                    _codeTimer?.Dispose();
                    GetCodeButtonContent = CodeButtonText;
                    GetCodeIsEnable = true;
                }
            }), null, 1000, 1000);
        }

        /// <summary>
        /// 登录验证码倒计时
        /// </summary>
        protected void StartLoginTimer()
        {
            _loginCodeTimer?.Dispose();
            // Same countdown as StartTimer, but for the login-code button with its own timer.
            _loginCodeTimer = new Timer(_ => CommonHelper.InvokeOnUI(() =>
            {
                if (!CountDown(GetLoginCodeButtonContent, s => GetLoginCodeButtonContent = s))
                {
                    _loginCodeTimer?.Dispose();
                    GetLoginCodeButtonContent = CodeButtonText;
                    GetLoginCodeIsEnable = true;
                }
            }), null, 1000, 1000);
        }

        /// <summary>
        /// 秒数减一并写回；已到 0（或不是数字）时返回 false
        /// </summary>
        private static bool CountDown(string content, Action<string> setContent)
        {
            int seconds;
            // For example, "5" writes "4" and returns true. "1", "0", "-3" or CodeButtonText
            // return false without writing anything, so the count never shows 0.
            if (!int.TryParse(content, out seconds) || seconds <= 1)
            {
                return false;
            }
            setContent((seconds - 1).ToString());
            return true;
        }

        public override void Cleanup()
        {
            base.Cleanup();
            // Stops both countdowns so their callbacks no longer update this view model after
            // cleanup.
            _codeTimer?.Dispose();
            _loginCodeTimer?.Dispose();
        }
    }
}

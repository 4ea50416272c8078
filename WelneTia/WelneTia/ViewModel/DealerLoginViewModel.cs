/*
 * Dealer login screen built on the shared LoginViewModel. Login checks the verification-code field
 * and then calls LoginManager.Login with success and failure callbacks. On success it runs the
 * update check before navigating to the home window. Failure codes decide whether the
 * verification-code field is shown. The other overrides handle password reset and two
 * authentication-code requests, each of which locks its button and starts a timer on success.
 */
using System;
using System.Windows;
using WelneTia.EnumType;
using WelneTia.Logic.Manager;
using QuavoTor.Common.Logging;
using QuavoTor.Common.Utility;
using QuavoTor.Global.Extension;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Bindable;
using QuavoTor.ViewModel;
using QuavoTor.Service.Navigation;
using QuavoTor.Resource.strings;

namespace WelneTia.ViewModel
{
    public class DealerLoginViewModel : LoginViewModel
    {
        public DealerLoginViewModel()
        {
            // The backing field is set directly, so the forgot-password option is on from
            // construction for this screen.
            _isShowForgotPwd = true;
        }

        protected override void Login(bool autoLogin = false)
        {
            // The base runs first. The check below then stops the request when the
            // verification-code field is visible but empty, clearing IsLogining so the user can
            // try again.
            base.Login(autoLogin);
            if (IsShowVerificationCode && string.IsNullOrEmpty(VerificationCode))
            {
                WebError = "请输入验证码";
                IsLogining = false;
                return;
            }
            WebError = "";
            LoginManager.Login(UserName, Password, VerificationCode,
                (successStr, errorCode) =>
                {
                    // The update check must succeed before navigation; a false result is shown as
                    // a network error and the login is not completed.
                    RemindUpdateTask = CheckAndUpdate();
                    RemindUpdateTask.ContinueWith(task =>
                    {
                        CommonHelper.InvokeOnUI(() =>
                        {
                            if (task.Result)
                            {
                                SetConfig();
                                DeliverModel model = null;
                                VerificationCode = "";
                                // With code 102112, a DeliverModel carrying that header is passed
                                // to the home window, whose OnLoaded then offers a password
                                // change. Any other code navigates with a null model.
                                if (errorCode == "102112")
                                {
                                    model = new DeliverModel();
                                    model.Header = "102112";
                                    model.Info = ResManager.pwd_weak;
                                }
                                WindowNaviService.Current.Navigate(Enum.GetName(typeof(NaviWindow), NaviWindow.HomeWindow), model, false, false);
                                IsLoginSuccess = true;
                                IsShowVerificationCode = false;
                                Logger.Log(LogType.Information, "Login Succes:" + DateTime.Now.ToyyyyMMddHHmmss());
                                CloseAction?.Invoke();
                            }
                            else
                            {
                                WebError = "网络异常";
                                IsLogining = false;
                                IsLoginSuccess = false;
                            }
                        });
                    });
                }
                , (failedStr, errorCode) =>
                {
                    // Codes 102118 to 102121 show the verification-code field. Code 102116 hides
                    // it and starts the update check. Every other code hides it. All failure paths
                    // show the server message and clear both login flags.
                    if (errorCode == "102118" || errorCode == "102119"
                        || errorCode == "102120" || errorCode == "102121")
                    {
                        IsShowVerificationCode = true;
                    }
                    else if (errorCode == "102116")
                    {
                        IsShowVerificationCode = false;
                        var remindUpdateTask = CheckAndUpdate();
                    }
                    else
                    {
                        IsShowVerificationCode = false;
                    }
                    WebError = failedStr;
                    IsLogining = false;
                    IsLoginSuccess = false;
                });
        }

        protected override void EditPwd()
        {
            base.EditPwd();
            LoginManager.ModifyPwd(PhoneNum, NewPwd, Authenticode, successStr =>
            {
                // After a successful reset, the stored "LoginPwd" key is removed. The login view
                // is shown again, pre-filled with the phone number and the new password.
                LocalConfig.DeleteConfigKey("LoginPwd");
                LoginVisble = true;
                WebError = "";
                UserName = PhoneNum;
                Password = NewPwd;
            }, failedStr =>
            {
                WebError = failedStr;
            });
        }

        protected override void GetAuthentiCode()
        {
            base.GetAuthentiCode();
            // This and GetLoginAuthentiCode call the same manager method. They differ only in the
            // number sent (PhoneNum here, UserName there) and the last argument ("2" here, "3"
            // there).
            LoginManager.GetAuthentiCode(successStr =>
            {
                GetCodeIsEnable = false;
                // The button is disabled and shows "60" before the timer starts. IsGettingCode is
                // cleared on both success and failure, so the request state does not stay set.
                GetCodeButtonContent = "60";
                StartTimer();
                IsGettingCode = false;
            }
                , failedStr =>
                {
                    WebError = failedStr;
                    IsGettingCode = false;
                }, PhoneNum, "1", "2");
        }

        protected override void GetLoginAuthentiCode()
        {
            base.GetLoginAuthentiCode();
            WebError = "";
            LoginManager.GetAuthentiCode(successStr =>
                {
                    GetLoginCodeIsEnable = false;
                    GetLoginCodeButtonContent = "60";
                    // A previously typed code is cleared so that it is not submitted together with
                    // the newly requested one.
                    VerificationCode = "";
                    StartLoginTimer();
                    IsGettingCode = false;
                }
                , failedStr =>
                {
                    WebError = failedStr;
                    IsGettingCode = false;
                }, UserName, "1", "3");
        }


    }
}

/*
 * Wraps the account endpoints: password reset, SMS code request, user verification and login.
 * ModifyPwd chains two requests, running VerifyUser before the reset client. Login restarts
 * application start-up if it finished with false, then runs the login request in a continuation of
 * StartupManager.AppStartTask. An accepted login records role and flags in BaseManager (UserRole,
 * IsWarehouse, IsBRATENEX) and calls StartupManager.AfterLogin. The outcome is reported on the UI
 * thread through CommonHelper.InvokeOnUI.
 */
using System;
using System.Linq;
using WelneTia.Logic.ApiClient;
using WelneTia.Model.Contract;
using QuavoTor;
using QuavoTor.Common;
using QuavoTor.Common.Logging;
using QuavoTor.Common.Utility;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;
using QuavoTor.Resource.strings;

namespace WelneTia.Logic.Manager
{
    /// <summary>
    /// 登录管理类
    /// </summary>
    public static class LoginManager
    {
        /// <summary>
        /// 修改密码
        /// </summary>
        /// <param name="mobile">手机号</param>
        /// <param name="newPwd">新密码</param>
        /// <param name="smsCode">验证码</param>
        /// <param name="onSuccess"></param>
        /// <param name="onFailed"></param>
        public static void ModifyPwd(string mobile, string newPwd, string smsCode,
             Action<string> onSuccess, Action<string> onFailed)
        {
            // The reset client is filled in now but executed only inside verifySuccessAction, so
            // no reset request is sent unless VerifyUser succeeds.
            W115ResetPwdApiClient agent = new W115ResetPwdApiClient();
            agent.mobile = mobile;
            agent.newPwd = newPwd;
            agent.smsCode = smsCode;

            //成功的afterAction
            Action<string> verifySuccessAction = (successStr) =>
            {
                // The verification's own success string is ignored; onSuccess receives the Info of
                // the reset response.
                agent.ExecuteAsync(result =>
                {
                    if (result.GotData())
                    {
                        onSuccess?.Invoke(result.Info);
                    }
                    else
                    {
                        onFailed?.Invoke(result.Msg);
                    }
                });
            };
            //失败的afterAction
            Action<string> verifyFailedAction = (failedStr) =>
            {
                // A failed verification skips the reset and forwards VerifyUser's message
                // unchanged.
                onFailed?.Invoke(failedStr);
            };

            //开始验证
            VerifyUser(mobile, newPwd, verifySuccessAction, verifyFailedAction);
        }


        /// <summary>
        /// 获取验证码
        /// </summary>
        /// <param name="onSuccess"></param>
        /// <param name="onFailed"></param>
        /// <param name="phoneNum">手机号</param>
        /// <param name="smsType">1 注册验证码；2 登录验证码；3 重置密码验证码；代表验证码的业务类型</param>
        /// <param name="verifyType">1 须知内容；2 动态密码 ； 3 记住密码</param>
        public static void GetAuthentiCode(Action<string> onSuccess, Action<string> onFailed, string phoneNum,
            string smsType = "1", string verifyType = "2")
        {
            W113GetAuthentiCodeApiClient agent = new W113GetAuthentiCodeApiClient();
            agent.PhoneNum = phoneNum;
            agent.SmsType = smsType;
            agent.VerifyType = verifyType;
            agent.ExecuteAsync(result =>
            {
                if (result.GotData())
                {
                    onSuccess?.Invoke(result.Info);
                }
                else
                {
                    onFailed?.Invoke(result.Msg);
                }
            });

        }


        /// <summary>
        /// 登录
        /// </summary>
        /// <param name="usr">账号</param>
        /// <param name="pwd">密码</param>
        /// <param name="smsCode">登录验证码</param>
        /// <param name="onSuccess">成功回调</param>
        /// <param name="onFailed">失败回调</param>
        public static void Login(string usr, string pwd, string smsCode, Action<string, string> onSuccess, Action<string, string> onFailed)
        {
            // A start task that is still running, or that completed with true, is left alone; the
            // continuation below waits for whichever task is current.
            if (StartupManager.AppStartTask.IsCompleted)
            {
                if (!StartupManager.AppStartTask.Result)
                {
                    Logger.Log(LogType.Warning, "执行初始化AppStartTask任务失败，尝试重启AppStartTask..");
                    // StartupManager.AppStart replaces StartupManager.AppStartTask, so the
                    // continuation below waits for the new start.
                    StartupManager.AppStart();
                }
            }
            // ContinueWith runs however startTask ended. Because startTask.Result is read inside
            // the try, a faulted start is caught below and reported as an unknown error.
            StartupManager.AppStartTask.ContinueWith(startTask =>
            {
                bool loginSuccess = false;
                string errorCode = "";
                string resultMsg = string.Empty;
                try
                {
                    if (startTask.Result)
                    {
                        W102LoginApiClient aLoginApiClient = new W102LoginApiClient();
                        aLoginApiClient.UserName = usr;
                        aLoginApiClient.Password = pwd;
                        aLoginApiClient.SmsCode = smsCode;
                        var aLoginResult = aLoginApiClient.Execute();
                        // Error 102112 is accepted like a successful response, so the role checks
                        // and AfterLogin also run for it.
                        if (aLoginResult.GotData() || aLoginResult.Error == 102112)
                        {
                            // All three checks read customer[0], so an empty customer array throws
                            // into the catch. The || stops at the first match, so
                            // CheckUserRoleWarehouse, which sets BaseManager.IsWarehouse, runs
                            // only when the title is neither of the first two.
                            if (CheckUserRoleDealer(aLoginResult.JData) || CheckUserRoleClerk(aLoginResult.JData) || CheckUserRoleWarehouse(aLoginResult.JData))
                            {
                                BaseManager.UserRole = aLoginResult.JData.customer[0].custTitle;
                                loginSuccess = true;
                                // The error code is kept even on success, so a login accepted
                                // through 102112 reaches onSuccess with "102112".
                                errorCode = aLoginResult.Error.ToString();
                                Logger.Log(LogType.Information, "登录成功,执行AfterLoginTask...");
                                StartupManager.AfterLogin(aLoginResult.JData, usr, pwd);

                                //判断是否互加惠经销商
                                CheckBRATENEXDealer(aLoginResult.JData);
                            }
                            else
                            {
                                // A rejected role leaves errorCode empty and performs none of the
                                // login side effects.
                                resultMsg = "登录失败，本系统目前仅限经销商使用！";
                            }
                        }
                        else
                        {
                            errorCode = aLoginResult.Error.ToString();
                            resultMsg = aLoginResult.Msg;
                        }
                    }
                    else if (CommonHelper.GetNetworkStatus())
                    {
                        resultMsg = R.appStart_failed;
                    }
                    else
                    {
                        resultMsg = "本地网络连接失败！";
                    }

                }
                catch (Exception err)
                {
                    // Needed because AfterLogin or CheckBRATENEXDealer can throw after
                    // loginSuccess was set to true; any errorCode already set is kept.
                    loginSuccess = false;
                    resultMsg = "登录失败，未知错误！";
                    Logger.LogException("登录错误", err);
                }
                // On success resultMsg is still its empty default.
                CommonHelper.InvokeOnUI(() =>
                {
                    if (loginSuccess)
                    {
                        onSuccess?.Invoke(resultMsg, errorCode);
                    }
                    else
                    {
                        onFailed?.Invoke(resultMsg, errorCode);
                    }
                });

            });
        }

        /// <summary>
        /// 更换手机验证用户账号密码
        /// </summary>
        /// <param name="userMobile"></param>
        /// <param name="pwd"></param>
        public static void VerifyUser(string userMobile, string pwd, Action<string> onSuccess, Action<string> onFailed)
        {
            W149VerifyUserApiClient agent = new W149VerifyUserApiClient();
            agent.userMobile = userMobile;
            agent.pwd = pwd;
            agent.ExecuteAsync(result =>
            {
                if (result.GotData())
                {
                    onSuccess?.Invoke(result.Info);
                }
                else
                {
                    onFailed?.Invoke(result.Msg);
                }
            }, true);
        }

        /// <summary>
        /// 验证是否经销商账号
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        private static bool CheckUserRoleDealer(R102Login info)
        {
            return info.customer[0].custTitle == "经销商";
        }


        /// <summary>
        /// 检查是否收单员
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        private static bool CheckUserRoleClerk(R102Login info)
        {
            return info.customer[0].custTitle == "收单员"; ;
        }

        /// <summary>
        /// 检查是否库管
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        private static bool CheckUserRoleWarehouse(R102Login info)
        {
            // The flag is only ever set to true here; a non-matching title leaves
            // BaseManager.IsWarehouse as it was.
            if (info.customer[0].custTitle == "库管")
            {
                BaseManager.IsWarehouse = true;
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Runs only after a role was accepted and AfterLogin returned; unless Split throws, it
        /// assigns BaseManager.IsBRATENEX true or false on every call.
        /// </summary>
        private static void CheckBRATENEXDealer(R102Login info)
        {
            // The last '|' segment of tag decides the flag, as in "a|bratenex" → true; a null tag
            // throws.
            var str = info.tag.Split('|')?.ToList()?.LastOrDefault();
            BaseManager.IsBRATENEX = str == "bratenex";
        }
    }
}

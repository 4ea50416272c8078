/*
 * Checks the change-password form on confirm, then sends the old and new passwords through
 * W107PasswordModifyApiClient on a worker thread. A failed check or a server error sets ErrorMsg
 * and yields false, so the pop-up stays open. Success yields true and closes it.
 */
using System.Threading.Tasks;
using QuavoTor.Common.Utility;
using WelneTia.Logic.ApiClient;

namespace QuavoTor.ViewModel
{
    /// <summary>
    /// 修改登录密码：确定时校验输入并提交（107），成功才关闭
    /// </summary>
    public class ModifyPwdViewModel : BasePopViewModel
    {
        private string _oldPwd;
        private string _newPwd;
        private string _confirmPwd;
        private string _errorMsg;

        public string OldPwd
        {
            get { return _oldPwd; }
            set { Set(() => OldPwd, ref _oldPwd, value); }
        }

        public string NewPwd
        {
            get { return _newPwd; }
            set { Set(() => NewPwd, ref _newPwd, value); }
        }

        public string ConfirmPwd
        {
            get { return _confirmPwd; }
            set { Set(() => ConfirmPwd, ref _confirmPwd, value); }
        }

        public string ErrorMsg
        {
            get { return _errorMsg; }
            set { Set(() => ErrorMsg, ref _errorMsg, value); }
        }

        public override Task<bool> OnConfirm()
        {
            // The checks run in order and stop at the first failure. ConfirmPwd is not checked for
            // empty, but an empty ConfirmPwd differs from a non-empty NewPwd and fails the next
            // check.
            if (string.IsNullOrEmpty(OldPwd) || string.IsNullOrEmpty(NewPwd))
            {
                ErrorMsg = "请输入原密码和新密码";
                return Task.FromResult(false);
            }
            if (NewPwd != ConfirmPwd)
            {
                ErrorMsg = "两次输入的新密码不一致";
                return Task.FromResult(false);
            }
            // Clears any earlier message before the request starts.
            ErrorMsg = "";
            // 与登录一样，密码以 MD5 发送
            var client = new W107PasswordModifyApiClient { OriginPassword = MD5.GetMd5String(OldPwd), NewPassword = MD5.GetMd5String(NewPwd) };
            return Task.Run(() =>
            {
                var result = client.Execute();
                // Success needs both a completed call (Ok) and error code 0. Otherwise the
                // server's Msg is shown, set on the UI thread because this code runs on a worker.
                if (result.Ok && result.Error == 0)
                {
                    return true;
                }
                CommonHelper.InvokeOnUI(() => ErrorMsg = result.Msg);
                return false;
            });
        }
    }
}

/*
 * Changes the password through API tag 107. The caller sets OriginPassword and NewPassword, and
 * Execute copies them into pwd and newPwd and sends the request with GetInfo.
 */
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model.Contract;
using WelneTia.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W107PasswordModifyApiClient : BaseApiClient<S107PasswordModify, object>
    {
        protected override short ApiTag => 107;

        public string NewPassword { get; set; }

        public string OriginPassword { get; set; }


        public override R_InfoResult<object> Execute()
        {
            var result = GetSender();
            // Both values are sent unchanged, with no check for empty, equal or null passwords.
            result.pwd = OriginPassword;
            result.newPwd = NewPassword;
            return GetInfo(result);
        }
    }
}

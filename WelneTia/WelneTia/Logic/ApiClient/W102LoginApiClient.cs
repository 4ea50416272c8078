/*
 * Builds and sends the login request: Execute fills a request from GetSender with the user name,
 * SMS code and the MD5 string of the password, and GetCombineUrl aims the call at
 * BaseManager.Url_Login with the API tag and info as query parameters.
 */
using QuavoTor.Logic.Manager;
using WelneTia.Model.Contract;
using QuavoTor.Common.Utility;
using QuavoTor.Logic.ApiClient;

namespace WelneTia.Logic.ApiClient
{
    public class W102LoginApiClient : BaseApiClient<S102Login, R102Login>
    {
        protected override short ApiTag
        {
            get { return 102; }
        }
        public string Password { get; set; }
        public string UserName { get; set; }
        public string SmsCode { get; set; }

        protected override string GetCombineUrl(int apiTag, string info)
        {
            // Example: with apiTag 102 and info "abc" this gives Url_Login followed by
            // "?type=102&info=abc"; info is inserted exactly as passed.
            return string.Format("{0}?type={1}&info={2}", BaseManager.Url_Login, apiTag, info);
        }

        public override QuavoTor.Model.Contract.R_InfoResult<R102Login> Execute()
        {
            var sender = this.GetSender();
            // The token is cleared so the login request goes out without one.
            sender.token = null;
            sender.msgchl = "2";
            sender.pwc = "1";
            sender.user = this.UserName;
            // Only the MD5 string of Password is put on the request, not the plain text.
            sender.pwd = MD5.GetMd5String(this.Password);
            sender.smsCode = this.SmsCode;
            return this.GetInfo(sender);
        }
    }
}

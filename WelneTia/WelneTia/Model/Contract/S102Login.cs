/*
 * Login request that carries location strings, password values, an encrypted user field, SMS
 * fields and an encrypted time value on top of S_Base.
 */
using QuavoTor.Model.Contract;
using QuavoTor.Logic.Manager;

namespace WelneTia.Model.Contract
{
    public class S102Login : S_Base
    {
        public string latitude { get; set; }
        public string longitude { get; set; }

        public string msgchl { get; set; }

        public string pwc { get; set; }

        public string pwd { get; set; }

        /// <summary>
        /// 加密的手机号（包含时间戳）
        /// </summary>
        public string user { get; set; }

        /// <summary>
        /// Starts as an empty string rather than null, so reading it without setting it gives an
        /// empty string.
        /// </summary>
        public string smDid { get; set; } = "";

        /// <summary>
        /// Also starts empty, so a login that sends no SMS code still holds a string.
        /// </summary>
        public string smsCode { get; set; } = "";

        /// <summary>
        /// 加密的验证（包含时间戳）
        /// </summary>
        public string time { get; set; }
    }
}

/*
 * Request that pairs a user mobile number with a password on top of S_Base.
 */
using QuavoTor.Model.Contract;
using QuavoTor.Logic.Manager;

namespace WelneTia.Model.Contract
{
    public class S149VerifyUser : S_Base
    {
        public string pwd { get; set; }

        public string userMobile { get; set; }
    }
}

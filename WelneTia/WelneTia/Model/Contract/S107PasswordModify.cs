/*
 * Password change request that carries the current pwd and the newPwd.
 */
using QuavoTor.Model.Contract;

namespace WelneTia.Model.Contract
{
    public class S107PasswordModify : S_Base
    {
        public string newPwd { get; set; }

        public string pwd { get; set; }
    }
}

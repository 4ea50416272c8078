/*
 * Employee password reset request; both ids in Conditions965 are ints and are 0 when not set.
 */
using QuavoTor.Model.Contract;

namespace WelneTia.Model.Contract
{
    public class Conditions965
    {
        public int custEmpId { get; set; }

        public int customerId { get; set; }
    }

    public class S965ResetEmployeePwd : S_Base
    {
        public Conditions965 conditions { get; set; }
    }
}

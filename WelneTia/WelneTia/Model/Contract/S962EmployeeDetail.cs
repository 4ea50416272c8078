/*
 * Employee detail request that wraps a Conditions962 naming one custEmpId held as a string.
 */
using QuavoTor.Model.Contract;

namespace WelneTia.Model.Contract
{
    public class Conditions962
    {
        public string custEmpId { get; set; }
    }

    public class S962EmployeeDetail : S_Base
    {
        public Conditions962 conditions { get; set; }


    }
}

/*
 * Qualification request that holds a query flag, an authority string and an array of Quali
 * entries.
 */
using QuavoTor.Model.Contract;
using QuavoTor.Logic.Manager;
using WelneTia.Model.Contract.Share;

namespace WelneTia.Model.Contract
{
    public class S905Quali : S_Base
    {
        public string isQuery { get; set; }

        public string authority { get; set; }
        public Quali[] qualifications { get; set; }
    }
}

/*
 * Product detail request that names one prodId and a userid.
 */
using QuavoTor.Model.Contract;

namespace WelneTia.Model.Contract
{
    public class S764ProdDetail : S_Base
    {
        public string prodId { get; set; }

        public string userid { get; set; }
    }
}

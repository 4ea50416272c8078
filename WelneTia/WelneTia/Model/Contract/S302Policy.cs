/*
 * Request model that adds one string field, bg, to the S_Base fields.
 */
using QuavoTor.Model.Contract;

namespace WelneTia.Model.Contract
{
    public class S302Policy : S_Base
    {
        public string bg { get; set; }
    }
}

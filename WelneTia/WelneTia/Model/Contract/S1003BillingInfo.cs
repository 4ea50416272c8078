/*
 * Request model that adds one poiCode string to the inherited S_Base fields.
 */
using QuavoTor.Model.Contract;
using QuavoTor.Logic.Manager;

namespace WelneTia.Model.Contract
{
    public class S1003BillingInfo : S_Base
    {
        public string poiCode { get; set; }
    }
}

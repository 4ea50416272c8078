/*
 * A request with one added poiCode field.
 */
using QuavoTor.Model;
using QuavoTor.Model.Contract;

namespace WelneTia.Model.Contract
{
    public class S1001BillingManger : S_Base
    {
        /// <summary>
        /// This is a string here but an int in R1003BillingInfo.
        /// </summary>
        public string poiCode { get; set; }
    }
}

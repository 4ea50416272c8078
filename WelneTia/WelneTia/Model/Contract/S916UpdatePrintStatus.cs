/*
 * Print status update: the request wraps a Conditions916 that names the customer, the dealer and
 * the orderIds string.
 */
using QuavoTor.Model.Contract;

namespace WelneTia.Model.Contract
{
    public class Conditions916
    {
        public string customerId { get; set; }

        public string dealerId { get; set; }

        /// <summary>
        /// One string, not a list, so the caller packs all the ids into it.
        /// </summary>
        public string orderIds { get; set; }
    }
    public class S916UpdataPrintStatus : S_Base
    {
        public Conditions916 conditions { get; set; }
    }
}

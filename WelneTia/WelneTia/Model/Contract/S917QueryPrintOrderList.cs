/*
 * Print order list query: the request wraps a Conditions917 with customer, dealer and orderIds.
 */
using QuavoTor.Model.Contract;

namespace WelneTia.Model.Contract
{
    public class Conditions917
    {
        public string customerId { get; set; }

        public string dealerId { get; set; }

        /// <summary>
        /// All the ids travel in this one string.
        /// </summary>
        public string orderIds { get; set; }
    }

    public class S917QueryPrintOrderList : S_Base
    {
        public Conditions917 conditions { get; set; }
    }
}

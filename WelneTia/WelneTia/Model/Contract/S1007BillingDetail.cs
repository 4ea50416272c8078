/*
 * Request model that adds one applyCode, the invoice application number, to the S_Base fields.
 */
using QuavoTor.Model.Contract;

namespace WelneTia.Model.Contract
{
    public class S1007BillingDetail :S_Base
    {
        /// <summary>
        /// 开票单号
        /// </summary>
        public string applyCode { get; set; }
    }
}

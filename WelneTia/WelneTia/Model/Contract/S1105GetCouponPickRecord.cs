/*
 * Request for a red packet's pick record by its id.
 */
using QuavoTor.Model;
using QuavoTor.Model.Contract;

namespace WelneTia.Model.Contract
{ 
    public class S1105GetCouponPickRecord : S_Base
    {
        /// <summary>
        /// 红包ID
        /// </summary>
        public string redPackageId { get; set; }
    }
}

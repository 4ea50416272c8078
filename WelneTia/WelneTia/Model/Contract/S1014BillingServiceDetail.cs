/*
 * Paged request for service-fee detail by order number.
 */
using QuavoTor.Model;
using QuavoTor.Model.Contract;

namespace WelneTia.Model.Contract
{
    public class S1014BillingServiceDetail : S_Base
    {
        //订单编号
        public string orderNo { get; set; }
    
         //每页数量
         public int pageSize { get; set; }

        //当前页码
        public int pageNo { get; set; }
    }
}

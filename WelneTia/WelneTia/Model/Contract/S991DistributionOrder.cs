/*
 * Delivery-order request whose paging values are sent as strings.
 */
using QuavoTor.Model;
using QuavoTor.Model.Contract; 

namespace WelneTia.Model.Contract
{
    public class S991DistributionOrder : S_Base
    {
        //列表：list；详情：item；设置已读：read
        public string opType { get; set; }
    
        /// <summary>
        /// orderId is a string, matching Distribution991.orderId.
        /// </summary>
        public string orderId { get; set; } 

        //当前页码
        public string pageNo { get; set; }

        //每页数量
        public string pageSize { get; set; }
    }
}

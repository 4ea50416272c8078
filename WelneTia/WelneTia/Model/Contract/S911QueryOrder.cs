/*
 * Order query request: S911QueryOrder wraps a Conditions911 of filters. These cover order dates,
 * ids, order number, source, status, pay and print state, the delivery person, the completion
 * range and the update range, plus paging.
 */
using QuavoTor.Model.Contract;

namespace WelneTia.Model.Contract
{
    public class Conditions911
    {
        /// <summary>
        /// beginDate and endDate bound the order date as strings, and nothing here checks that one
        /// comes before the other.
        /// </summary>
        public string beginDate { get; set; }
        public string customerId { get; set; }
        public string dealerId { get; set; }
        public string dstCustomerId { get; set; }
        public string dealerName { get; set; }
        public string endDate { get; set; }

        public string orderNo { get; set; }

        public string orderSource { get; set; }

        public string orderStatus { get; set; }

        /// <summary>
        /// Ints, so paging values that are not set go out as 0.
        /// </summary>
        public int pageNo { get; set; }

        public int pageSize { get; set; }

        public string payType { get; set; }

        public string salerPoiName { get; set; }

        public string printStatus { get; set; }

        public string payStatus { get; set; }

        public string deliverMan { get; set; }


        public string srName { get; set; }

        /// <summary>
        /// 配送完成开始时间
        /// </summary>
        public string completeBeginDate { get; set; }

        /// <summary>
        /// 配送完成结束时间
        /// </summary>
        public string completeEndDate { get; set; }

        /// <summary>
        /// 打印状态 Y/N
        /// </summary>
        public string updateStatus { get; set; }

        /// <summary>
        /// 打印状态的开始时间
        /// </summary>
        public string updatedStartTime { get; set; }

        /// <summary>
        /// Closes the range that updatedStartTime opens; both are plain strings.
        /// </summary>
        public string updatedEndTime { get; set; }

        /// <summary>
        /// 打印人
        /// </summary>
        public string updatedBy { get; set; }
    }
    public class S911QueryOrder : S_Base
    {
        /// <summary>
        /// Null until a Conditions911 is assigned.
        /// </summary>
        public Conditions911 conditions { get; set; }
    }
}

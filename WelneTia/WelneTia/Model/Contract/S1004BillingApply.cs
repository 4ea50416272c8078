using System.Collections.Generic;
using QuavoTor.Model.Contract;

namespace WelneTia.Model.Contract
{
    /// <summary>
    /// Invoice application request; ids carries the records the invoice covers.
    /// </summary>
    public class S1004BillingApply : S_Base
    {
        /// <summary>
        /// 店铺编码
        /// </summary>
        public string poiCode { get; set; }

        /// <summary>
        /// 开票金额
        /// </summary>
        public string billingAmount { get; set; }

        /// <summary>
        /// 记账人
        /// </summary>
        public string addresser { get; set; }

        /// <summary>
        /// 记账人手机号
        /// </summary>
        public string addresserPhone { get; set; }

        /// <summary>
        /// 邮寄区域（省市开放市）
        /// </summary>
        public string mailingArea { get; set; }

        /// <summary>
        /// 邮寄地址（详细地址）
        /// </summary>
        public string mailingAddress { get; set; }

        /// <summary>
        /// 地区编码
        /// </summary>
        public string regionCode { get; set; }

        /// <summary>
        /// 货款项目
        /// </summary>
        public string billingItem { get; set; }

        /// <summary>
        /// 发票类型
        /// </summary>
        public string billingType { get; set; }

        /// <summary>
        /// 审核人
        /// </summary>
        public string auditId { get; set; }

        /// <summary>
        /// Ids of the records this application covers; null or empty sends no records.
        /// </summary>
        public List<string> ids { get; set; }
    }
}

using Newtonsoft.Json;

namespace WelneTia.Model.Contract
{
    /// <summary>
    /// Invoice details returned to the dealer. An empty errormsg means success. poiCode is an int
    /// here but text in S1001BillingManger. The tax number, bank account and address fields belong
    /// to the dealer's invoicing record and are shown or edited as text. Json.NET fails to read the
    /// whole object if poiCode arrives as text that is not numeric.
    /// </summary>
    public class R1003BillingInfo
    {
        /// <summary>
        /// 结果类型,结果码
        /// </summary>
        public string type { get; set; }

        /// <summary>
        /// 返回提示 成功则返回空
        /// </summary>
        public string errormsg { get; set; }

        /// <summary>
        /// 终端编码
        /// </summary>
        public int poiCode { get; set; }
        
        /// <summary>
        /// 地区编码 
        /// </summary>
        public string regionCode { get; set; }


        /// <summary>
        /// 寄件人
        /// </summary>
        public string addresser { get; set; }

        /// <summary>
        /// 寄件人电话
        /// </summary>
        public string addresserPhone { get; set; }

        /// <summary>
        /// 收件地区
        /// </summary>
        public string mailingArea { get; set; }

        /// <summary>
        /// 收件详细地址
        /// </summary>
        public string mailingAddress { get; set; }

        /// <summary>
        /// 公司名称
        /// </summary>
        public string businessName { get; set; }

        /// <summary>
        /// 发票内容
        /// </summary>
        public string billingItem { get; set; }


        /// <summary>
        /// 发票类型 普通或增值
        /// </summary>
        public string billingType { get; set; }


        /// <summary>
        /// 审核状态
        /// </summary>
        public string auditId { get; set; }


        /// <summary>
        /// 开票公司名称
        /// </summary>
        public string companyName { get; set; }


        /// <summary>
        /// 纳税人识别码
        /// </summary>
        public string taxNo { get; set; }

        /// <summary>
        /// 开户银行
        /// </summary>
        public string openBank { get; set; }

        /// <summary>
        /// 银行账号
        /// </summary>
        public string accountNo { get; set; }

        /// <summary>
        /// 经营地址
        /// </summary>
        public string businessRegAddress { get; set; }

        /// <summary>
        /// 经营地址电话
        /// </summary>
        public string businessRegTel { get; set; }
    }
}

using Newtonsoft.Json;
using QuavoTor.Model.Contract;

namespace WelneTia.Model.Contract
{
    /// <summary>
    /// Invoice billing cycles. Each List1007 row carries its amount and state as text. errormsg
    /// holds the failure text and is empty on success.
    /// </summary>
    public class R1007BillingDetail : S_Base
    {
        /// <summary>
        /// 错误编码
        /// </summary>
        public string type { get; set; }

        /// <summary>
        /// 当前使用邮件的错误信息
        /// </summary>
        public string errormsg { get; set; }

        /// <summary>
        /// 结账周期
        /// </summary>
        public List1007[] billList { get; set; }
    }
/// <summary>
/// One billing cycle. A verificationState of 1 means the cycle is settled; other values are not
/// described here. serviceAmount must be parsed before any totals are made.
/// </summary>
public class List1007
{
        /// <summary>
        /// 账单周期
        /// </summary>
        public string billingCycle { get; set; }

        /// <summary>
        /// 服务费
        /// </summary>
        public string serviceAmount { get; set; }
    
        /// <summary>
        /// 核销时间
        /// </summary>
        public string verificationTime { get; set; }

        /// <summary>
        /// 核销状态 1 已结算
        /// </summary>
        public string verificationState { get; set; }
    }
}

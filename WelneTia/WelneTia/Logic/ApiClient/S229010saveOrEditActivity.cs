/*
 * Holds the request body for saving an activity and the product-line type it carries. sourceType
 * defaults to 1, meaning edit, so activityId must be filled unless the caller changes sourceType
 * to 0 for a new activity.
 */
using Newtonsoft.Json;
using QuavoTor.Logic.Manager;

namespace WelneTia.Logic.ApiClient
{
    public class S229010saveOrEditActivity : QuavoTor.Model.Contract.S_Base_With_CustomerInfo
    {
        ///<summary>
        /// 0=新增， 
        /// 1=编辑,如果编辑则 活动ID(activityId)必填,
        /// 2=复制， 
        /// 3=创建下级
        ///</summary>
        public int sourceType { get; set; } = 1;

        /// <summary>
        /// 活动名称
        /// </summary>
        public string activityName { get; set; }

        /// <summary>
        /// 批发采购产品列表
        /// </summary>
        public Activityprod[] activityProds { get; set; }

        /// <summary>
        /// 活动ID
        /// </summary>
        public string activityId { get; set; }

        /// <summary>
        /// Times travel as strings, so nothing here checks their format.
        /// </summary>
        public string created { get; set; }

        public string createdBy { get; set; }

        public string endTime { get; set; }

        public string pricetype { get; set; }

        public string startTime { get; set; }

        /// <summary>
        /// JsonProperty maps these PascalCase properties to lower-case JSON names. Operator needs
        /// the mapping because operator is a C# keyword.
        /// </summary>
        [JsonProperty("operator")]
        public string Operator { get; set; }
        [JsonProperty("operatorAuthorization")]
        public string OperatorAuthorization { get; set; }
        [JsonProperty("operatorName")]
        public string OperatorName { get; set; }
    }

    /// <summary>
    /// Product line shared by this save request and R229010GetPromotionActivityDetail. Here price
    /// is a double, while R7402findSinglePriceType carries price as a string.
    /// </summary>
    public class Activityprod
    {
        /// <summary>
        /// 活动条件产品数量
        /// </summary>
        public int totalAmount { get; set; }

        /// <summary>
        /// 失效描述
        /// </summary>
        public string expiredDesc { get; set; }

        /// <summary>
        /// 产品价格
        /// </summary>
        public double price { get; set; }

        /// <summary>
        /// 产品ID
        /// </summary>
        public string prodId { get; set; }

        /// <summary>
        /// updated and updatedBy are plain strings with no default.
        /// </summary>
        public string updated { get; set; }

        public string updatedBy { get; set; }

        /// <summary>
        /// 限购数量 值0为无限制
        /// </summary>
        public int maxLimit { get; set; }
    }
}

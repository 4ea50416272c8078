/*
 * Fetches one page of products a dealer can order. Callers set filters and paging on the Sender
 * created in the constructor, then ExecutePost posts it and returns the page wrapped in R_List. No
 * property has a JsonProperty attribute, so the lowercase C# names are the JSON keys as written.
 */
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W11236findPageProductForDealerApiClient : BaseCustomerRestApiClient<S11236findPageProductForDealer, R_List<R11236findPageProductForDealer>>
    {
        public S11236findPageProductForDealer Sender { get; set; }


        protected override string RestApiTag => "/api/dealer/11236/v1/findPageProductForDealer";

        public W11236findPageProductForDealerApiClient()
        {
            Sender = GetSender();
        }

        public override R_Rest_InfoResult<R_List<R11236findPageProductForDealer>> ExecutePost()
        {
            return PostInfo(Sender);
        }
    }

    public class S11236findPageProductForDealer : QuavoTor.Model.Contract.S_Base
    {
        public string brandCode { get; set; }
        public string brandName { get; set; }
        /// <summary>
        /// pageNo and pageSize are int and read 0 until assigned; nothing in this class substitutes
        /// another value, so set both before ExecutePost.
        /// </summary>
        public int pageNo { get; set; }
        public int pageSize { get; set; }
        public string prodCat { get; set; }
        public string prodName { get; set; }
        /// <summary>
        /// isSale is a string filter rather than a bool, and the same key comes back on each
        /// product row.
        /// </summary>
        public string isSale { get; set; }
    }



    public class R11236findPageProductForDealer
    {
        public string brandCode { get; set; }
        public string brandId { get; set; }
        public string brandName { get; set; }
        public string catCode { get; set; }
        public string catName { get; set; }
        /// <summary>
        /// Prices and the order quantity limits arrive as strings; parse them before arithmetic
        /// such as checking a quantity against minOrderQuantity and maxOrderQuantity.
        /// </summary>
        public string marketPrice { get; set; }
        public string maxOrderQuantity { get; set; }
        public string memberPrice { get; set; }
        public string minOrderQuantity { get; set; }
        public string minOrderRatio { get; set; }
        public string parentCatCode { get; set; }
        public string prodBarCode { get; set; }
        public string prodCode { get; set; }
        public string prodId { get; set; }
        public string prodName { get; set; }
        public string prodSmallImgUrl { get; set; }
        public string sort { get; set; }
        public string subBrand { get; set; }
        public string isSale { get; set; }
    }

}

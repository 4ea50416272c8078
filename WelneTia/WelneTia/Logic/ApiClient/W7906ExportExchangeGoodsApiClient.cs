/*
 * Wraps /api/returns/7906/v1/findReturnsExportExcel on the api-order service. The request adds
 * nothing to S7905ExchangeGoods, so any filter built for the 7905 request works here unchanged.
 * Each row extends List7905 with brand, product, count and total price.
 */
using QuavoTor.Common.Utility;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
   public  class W7906ExportExchangeGoodsApiClient : BaseOrderRestApiClient<S7906ExportExchangeGoods, R7906ExportExchangeGoods>
    {
        public W7906ExportExchangeGoodsApiClient()
        {
            Sender = GetSender();
        }

        protected override string MicroServiceName
        {
            get
            {
                return "api-order";
            }
        }

        protected override string RestApiTag
        {
            get { return "/api/returns/7906/v1/findReturnsExportExcel"; }
        }
        public S7906ExportExchangeGoods Sender { get; set; }
        public override R_Rest_InfoResult<R7906ExportExchangeGoods> ExecutePost()
        {
            return PostInfo(Sender);
        }
    }
    #region 字段类
    public  class R7906ExportExchangeGoods
    {
        public int totalRecords { get; set; }

        public List7906[] list { get; set; }
    }
    public class List7906: List7905
    {
        public string brandName { get; set; }
        public string productName { get; set; }
        /// <summary>
        /// count and sumPrice are strings, so parse them before summing.
        /// </summary>
        public string count { get; set; }
        public string sumPrice { get; set; }
    }
    #endregion
    #region 发送
    /// <summary>
    /// This empty subclass gives the client its own request type while keeping every
    /// S7905ExchangeGoods field.
    /// </summary>
    public class S7906ExportExchangeGoods : S7905ExchangeGoods
    {
    }
    #endregion
}

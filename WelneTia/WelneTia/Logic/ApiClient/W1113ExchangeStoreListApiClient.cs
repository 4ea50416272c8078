using QuavoTor.Model.Contract;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace WelneTia.Logic.ApiClient
{
    /// <summary>
    /// 获取大客户负责的门店列表
    /// /api/saler/1113/v1/findStoresListByInfo
    /// </summary>
    public class W1113ExchangeStoreListApiClient : BaseCustomerRestApiClient<S_Store1113, R_List<Store1113>>
    {
        /// <summary>
        /// Sender is a public field here rather than a property, unlike the SR clients. It is
        /// serialised the same way.
        /// </summary>
        public S_Store1113 Sender;
        /// <summary>
        /// 构造接口
        /// </summary>
        public W1113ExchangeStoreListApiClient()
        {
            // lon and lat default to "0.0", so distance is measured from that point unless the
            // caller sets a real position.
            Sender = GetSender();
        }

        protected override string RestApiTag
        {
            get { return "/api/saler/1113/v1/findStoresListByInfo"; }
        }

        /// <summary>
        /// 调用接口
        /// </summary>
        /// <returns>接口调用结果</returns>
        public override R_Rest_InfoResult<R_List<Store1113>> ExecutePost()
        {
            // The returned distance is a string holding metres to one decimal place, for example
            // "1234.5".
            return PostInfo(Sender, "");
        }
    }

    /// <summary>
    /// The lowercase property names are the JSON names, because nothing here has a JsonProperty
    /// attribute.
    /// </summary>
    public class S_Store1113 : S_Base
    {
        /// <summary>
        /// 接受搜索关键字
        /// </summary>
        public string salerInfo { get; set; }

        /// <summary>
        /// 页码
        /// </summary>
        public int pageNo { get; set; }

        /// <summary>
        /// 页大小
        /// </summary>
        public int pageSize { get; set; }

        /// <summary>
        /// 当前登陆人经度
        /// </summary>
        public string lon { get; set; } = "0.0";

        /// <summary>
        /// 当前登陆人纬度
        /// </summary>
        public string lat { get; set; } = "0.0";
    }

    public class Store1113
    {
        /// <summary>
        /// 门店编码
        /// </summary>
        public string storeCode { get; set; }
        /// <summary>
        /// 门店名称
        /// </summary>
        public string storeName { get; set; }

        /// <summary>
        /// 门店负责人
        /// </summary>
        public string salerName { get; set; }

        /// <summary>
        /// 门店联系电话（电话+手机相连）
        /// </summary>
        public string storeMobile { get; set; }

        /// <summary>
        /// 门店距离当前用户的直线距离（1位小数的米数）
        /// </summary>
        public string distance { get; set; }

        /// <summary>
        /// 门店LOGO
        /// </summary>
        public string fileUrl { get; set; }
    }
}

using WelneTia.Logic.Manager;
using QuavoTor.Logic.Manager;
using QuavoTor.Model;
using QuavoTor.Model.Contract;
using WelneTia.Model.Contract;
using QuavoTor.Logic.ApiClient;


// ReSharper disable InconsistentNaming
// ReSharper disable UnusedMember.Global

namespace WelneTia.Logic.ApiClient
{
    /// <summary>
    /// Uses the SFA base and the sfadealer path instead of the order or activity bases.
    /// </summary>
    public class W98001dealerFindBindStoresApiClient : BaseSFARestApiClient<S98001dealerFindBindStores, R_List<R98001dealerFindBindStores>>
    {
        public S98001dealerFindBindStores Sender { get; set; }
        protected override string RestApiTag
        {
            get { return "/api/sfadealer/98001/v1/dealerFindBindStores"; }
        }

        public W98001dealerFindBindStoresApiClient()
        {
            Sender = GetSender();

        }
        public override R_Rest_InfoResult<R_List<R98001dealerFindBindStores>> ExecutePost()
        {
            return PostInfo(Sender,"");
        }
    }

 
    /// <summary>
    /// Filters are lower-case properties with no JsonProperty mapping, so their names are the wire
    /// keys; string filters left unset stay null.
    /// </summary>
    public class S98001dealerFindBindStores : S_Base
    {
        /// <summary>
        /// 详细地址
        /// </summary>
        public string address { get; set; }

        public string city { get; set; }

        public string county { get; set; }

        /// <summary>
        /// Ints, 0 when unset; set both before posting.
        /// </summary>
        public int pageNo { get; set; }

        public int pageSize { get; set; }
        /// <summary>
        /// 价格类型id
        /// </summary>
        public string priceTypeId { get; set; }

        /// <summary>
        /// 业代名字
        /// </summary>
        public string srName { get; set; }

        public string srCode { get; set; }

        /// <summary>
        /// Select the status
        /// </summary>
        public string status { get; set; }

        /// <summary>
        /// Store Mobile
        /// </summary>
        public string storeMobile { get; set; }

        public string storeName { get; set; }

        public string village { get; set; }

        /// <summary>
        /// 全部(包含下级代表) 0,单个客户 1全部(包含下级代表)
        /// </summary>
        public string offlineSalerType { get; internal set; }
        /// <summary>
        /// 区分 0:原来的(查询当前分销商下绑定了业代的所有的门店) 1:新增(查询当前分销商下满足条件的所有的门店2,还是查所有当前分销商下的线下门店，不在乎业代绑定与否)
        /// </summary>
        public object offline { get; internal set; }
    }

    public class R98001dealerFindBindStores
    {
        /// <summary>
        /// A bool with no counterpart in the request; it is false when the JSON lacks the key.
        /// </summary>
        public bool ischecked { get; set; }


        public string address { get; set; }


        public string bindSrName { get; set; }


        public string city { get; set; }


        public string county { get; set; }


        public string priceTypeName { get; set; }


        public string province { get; set; }


        public string salerName { get; set; }

        /// <summary>
        /// Status as a string; its codes are not defined here.
        /// </summary>
        public string status { get; set; }


        public string storeCode { get; set; }


        public string customerId { get; set; }

        public string storeMobile { get; set; }


        public string storeName { get; set; }


        public string village { get; set; }

        /// <summary>
        /// Coordinates as strings; parse with CultureInfo.InvariantCulture, since under a
        /// comma-decimal culture "116.4" does not parse as 116.4.
        /// </summary>
        public string storeLon { get; set; }


        public string storeLat { get; set; }


        public string offlineSalerType { get; set; }


        /// <summary>
        /// A string here, while the request's offline is typed object.
        /// </summary>
        public string offline { get; set; }


        /// <summary>
        /// 门店捐赠慧币
        /// </summary>
        public double donationAmount { get; set; }

        /// <summary>
        /// 门店充值慧币
        /// </summary>
        public double rechargeAmount { get; set; }

    }
}

/*
 * Five clients share API tag 990 and the request type S990OrderMeeting. Each sets its own opType,
 * from "1" to "5", and copies only some fields from its parms into the request from GetSender. The
 * response is R990OrderMeeting of List990, Store990 or Product990, depending on the client. Some
 * set pageSize to "1000" and the others take the caller's paging, so the caller must fill parms
 * before Execute.
 */
using QuavoTor.Logic.ApiClient;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;
using WelneTia.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W990OrderMeetingApiClient : BaseApiClient<S990OrderMeeting, R990OrderMeeting<List990>>
    {
        protected override short ApiTag => 990;
        public override R_InfoResult<R990OrderMeeting<List990>> Execute()
        {
            var result = GetSender();

            // Paging values are strings; only pageSize is set here, and no activity or store
            // filter is sent.
            result.pageSize = "1000";
            result.opType = "1";
            return GetInfo(result);
        }
    }

    /// <summary>
    /// 通过门店组获取门店
    /// </summary>
    public class W990StoreFromListApiClient : BaseApiClient<S990OrderMeeting, R990OrderMeeting<Store990>>
    {
        /// <summary>
        /// Starts as a new S990OrderMeeting, so fields the caller leaves unset keep that type's
        /// defaults.
        /// </summary>
        public S990OrderMeeting parms { get; set; } = new S990OrderMeeting();

        protected override short ApiTag => 990;
        public override R_InfoResult<R990OrderMeeting<Store990>> Execute()
        {
            var result = GetSender();

            // Paging comes from the caller here, unlike the clients that set pageSize to "1000".
            result.pageNo = parms.pageNo;
            result.pageSize = parms.pageSize;
            result.opType = "2";
            result.activityId = parms.activityId;

            return GetInfo(result);
        }
    }

    /// <summary>
    /// 获取门店预售货品信息
    /// </summary>
    public class W990ProductFromStoreApiClient : BaseApiClient<S990OrderMeeting, R990OrderMeeting<Product990>>
    {

        public S990OrderMeeting parms { get; set; } = new S990OrderMeeting();

        protected override short ApiTag => 990;
        public override R_InfoResult<R990OrderMeeting<Product990>> Execute()
        {
            var result = GetSender();
            result.opType = "3";

            // The page size is fixed at "1000"; pageNo is not set, so it keeps the value from
            // GetSender.
            result.pageSize = "1000";
            result.activityId = parms.activityId;
            result.storeId = parms.storeId;

            return GetInfo(result);
        }
    }

    /// <summary>
    /// 从门店组获取货品
    /// </summary>
    public class W990ProductFromListStoreApiClient : BaseApiClient<S990OrderMeeting, R990OrderMeeting<Product990>>
    {
        public S990OrderMeeting parms { get; set; } = new S990OrderMeeting();

        protected override short ApiTag => 990;

        public override R_InfoResult<R990OrderMeeting<Product990>> Execute()
        {
            var result = GetSender();
            result.opType = "4";

            // Only activityId and the paging are copied; any storeId or sku in parms is not sent.
            result.activityId = parms.activityId;
            result.pageNo = parms.pageNo;
            result.pageSize = parms.pageSize;

            return GetInfo(result);
        }
    }

    /// <summary>
    /// 根据货号查询门店信息
    /// </summary>
    public class W990StoreFromProductApiClient : BaseApiClient<S990OrderMeeting, R990OrderMeeting<Store990>>
    {
        public S990OrderMeeting parms { get; set; } = new S990OrderMeeting();

        protected override short ApiTag => 990;

        public override R_InfoResult<R990OrderMeeting<Store990>> Execute()
        {
            var result = GetSender();

            // Like opType "3", a fixed page size of "1000" is used, with the product filtered by
            // parms.sku.
            result.pageSize = "1000";
            result.opType = "5";
            result.activityId = parms.activityId;
            result.sku = parms.sku;

            return GetInfo(result);
        }
    }
}

/*
 * Defines typed REST clients for store, SR, activity, recharge, address and order endpoints, each
 * paired with a request class derived from S_Base and a response class. A client gets its request
 * object from the inherited GetSender in its constructor and exposes it as Sender. Callers set
 * fields on Sender after construction and then call ExecutePost, or the ExecutePostAsync form used
 * by StoreManager, which passes Sender to PostInfo along with the endpoint path from RestApiTag.
 * The response type parameter decides how the returned payload is typed. W21805 builds its request
 * at each call instead, and W350 derives from BaseApiClient, names its endpoint by the numeric
 * ApiTag 350 and calls GetInfo.
 */
namespace WelneTia.Logic.ApiClient {
    using System;
    using Newtonsoft.Json;
    using QuavoTor.Logic.ApiClient.RestApi;
    using QuavoTor.Model.Contract;
    #region 2.Search 搜索级 (商品搜索,模糊搜索)
    /// <summary>
    /// 经销商微服务--门店分润修改
    /// </summary>
    public class W13001ModifySrShardProfitApiClient : BaseSrRestApiClient<S13001ModifySrShardProfit, string> {

      /// <summary>
      ///传参
      /// </summary>
      public S13001ModifySrShardProfit Sender { get; set; }

      /// <summary>
      /// Keeps the object from GetSender in Sender so callers can fill its fields between
      /// construction and ExecutePost. ExecutePost reads the property at call time, so assigning a
      /// different sender object also takes effect.
      /// </summary>
      public W13001ModifySrShardProfitApiClient() {
        Sender = GetSender();
      }

      #region override
      /// <summary>
      /// api标识
      /// </summary>
      protected override string RestApiTag { get { return "/api/srmanage/13001/v1/saveSrShareProfit"; } }

      /// <summary>
      /// 通讯RestApi
      /// </summary>
      /// <returns></returns>
      public override R_Rest_InfoResult<string> ExecutePost() {
        // Sends whatever Sender holds at the moment of the call; every client in this document
        // passes an empty string as the second argument.
        return PostInfo(Sender, "");
      }
      #endregion
    }


    /// <summary>
    /// Request body for the SR profit-share save endpoint. sharePercent and shareType are strings,
    /// so any number formatting is left to the caller, while srCustomerId is an int that stays 0
    /// when not set.
    /// </summary>
    public class S13001ModifySrShardProfit : S_Base {
      public string dealerMobile { get; set; }
      public string dealerName { get; set; }
      public string sharePercent { get; set; }
      public string shareType { get; set; }
      public int srCustomerId { get; set; }
      public string srMobile { get; set; }
      public string srName { get; set; }
    }

    #endregion
    /// <summary>
    /// Posts an activity status change and types the reply as R229007ModifyActivityStatus;
    /// construction and sending follow the same Sender pattern as the 13001 client.
    /// </summary>
    public class W229007ModifyActivityStatusApiClient : BaseActivityRestApiClient<S229007ModifyActivityStatus, R229007ModifyActivityStatus> {

      /// <summary>
      ///传参
      /// </summary>
      public S229007ModifyActivityStatus Sender { get; set; }

      public W229007ModifyActivityStatusApiClient() {
        Sender = GetSender();
      }

      #region override
      /// <summary>
      /// api标识
      /// </summary>
      protected override string RestApiTag { get { return "/api/dealer/229007/v1/modifyActivityStatus"; } }

      /// <summary>
      /// 通讯RestApi
      /// </summary>
      /// <returns></returns>
      public override R_Rest_InfoResult<R229007ModifyActivityStatus> ExecutePost() {
        return PostInfo(Sender, "");
      }
      #endregion
    }

    /// <summary>
    /// activityNum is an int and stays 0 when not set, while activityId and status are strings.
    /// </summary>
    public class S229007ModifyActivityStatus : S_Base {
      public string activityId { get; set; }
      public int activityNum { get; set; }

      /// <summary>
      /// operator is a C# keyword, so the property is named Operator and this attribute maps it
      /// back to the lowercase JSON key; without it Json.NET would use the key "Operator".
      /// </summary>
      [JsonProperty("operator")]
      public string Operator { get; set; }
      public string operatorName { get; set; }
      public string status { get; set; }
    }

    /// <summary>
    /// Reply of the status change; opResult is false when the key is absent from the response.
    /// </summary>
    public class R229007ModifyActivityStatus {
      public bool opResult { get; set; }
      public string type { get; set; }
    }

    #region 3.Modify 修改级 (商品评价,修改状态,修改个人资料,添加库存商品,修改购物车,质保管理,删除库存商品)
    /// <summary>
    /// 查询门店充值记录
    /// </summary>
    public class W21806StoreRechargeLogApiClient : BaseCustomerRestApiClient<S11806StoreRechargeLog, R_List<R11806StoreRechargeLog>> {

      /// <summary>
      ///传参
      /// </summary>
      public S11806StoreRechargeLog Sender { get; set; }

      /// <summary>
      /// 构造
      /// </summary>
      public W21806StoreRechargeLogApiClient() {
        // Callers set pageNo, pageSize and storeId on this Sender before posting; the reply is a
        // list of R11806StoreRechargeLog.
        Sender = GetSender();
      }

      #region override
      /// <summary>
      /// api标识
      /// </summary>
      protected override string RestApiTag { get { return "/api/accountinfo/21806/v1/findAccountReChargeList"; } }

      /// <summary>
      /// 通讯RestApi
      /// </summary>
      /// <returns></returns>
      public override R_Rest_InfoResult<R_List<R11806StoreRechargeLog>> ExecutePost() {
        return PostInfo(Sender, "");
      }
      #endregion
    }

    /// <summary>
    /// Paging and store filter for the recharge history. All three fields are ints and default to
    /// 0; StoreManager.GetStoreRechargeLog sends pageNo 1 and pageSize 50.
    /// </summary>
    public class S11806StoreRechargeLog : S_Base {
      public int pageNo { get; set; }
      public int pageSize { get; set; }
      public int storeId { get; set; }
    }

    /// <summary>
    /// One recharge entry. Amounts and the time arrive as strings, so they must be parsed before
    /// any arithmetic or sorting.
    /// </summary>
    public class R11806StoreRechargeLog {
      public string giveAmount { get; set; }
      public string id { get; set; }
      public string rechargeAmount { get; set; }
      public string rechargeTime { get; set; }
      public string remainGiveAmount { get; set; }
      public string remainRechargeAmount { get; set; }
      public string remark { get; set; }
      public string createdByName { get; set; }
    }

    /// <summary>
    /// 获取门店充值状态
    /// </summary>
    public class W21805GetRechargeOpStatusApiClient : BaseCustomerRestApiClient<S_Base /*自己创建 可传null*/ , R_RechargeOpStatus> {

      #region override
      /// <summary>
      /// api标识
      /// </summary>
      protected override string RestApiTag { get { return "/api/accountinfo/21805/v1/getStoreRechargeStatus"; } }

      /// <summary>
      /// 通讯RestApi
      /// </summary>
      /// <returns></returns>
      public override R_Rest_InfoResult<R_RechargeOpStatus> ExecutePost() {
        // There is no Sender property here: a fresh request from GetSender is built on every call,
        // so callers cannot set anything on it beforehand. The request type is plain S_Base.
        return PostInfo(GetSender(), "");
      }
      #endregion
    }

    /// <summary>
    /// Current recharge switch record; status is an int and is 0 when the key is missing from the
    /// reply.
    /// </summary>
    public class R_RechargeOpStatus {
      public string created { get; set; }
      public int id { get; set; }
      public string remark { get; set; }
      public int status { get; set; }
      public string updated { get; set; }
      public string updatedBy { get; set; }
    }

    /// <summary>
    /// 更改门店充值状态
    /// </summary>
    public class W21804ModifyRechargeOpStatusApiClient : BaseCustomerRestApiClient<S21804ModifyRechargeOpStatus, object> {

      /// <summary>
      ///传参
      /// </summary>
      public S21804ModifyRechargeOpStatus Sender { get; set; }

      /// <summary>
      /// Same Sender pattern; the reply is typed as object, so callers get no typed payload and
      /// rely on the result wrapper.
      /// </summary>
      public W21804ModifyRechargeOpStatusApiClient() {
        Sender = GetSender();
      }

      #region override
      /// <summary>
      /// api标识
      /// </summary>
      protected override string RestApiTag { get { return "/api/accountinfo/21804/v1/operationStoreRecharge"; } }

      /// <summary>
      /// 通讯RestApi
      /// </summary>
      /// <returns></returns>
      public override R_Rest_InfoResult<object> ExecutePost() {
        return PostInfo(Sender, "");
      }
      #endregion
    }

    public class S21804ModifyRechargeOpStatus : S_Base {
      /// <summary>
      /// StoreManager.ModifyStoreRechargeStatus copies its opType argument into this field
      /// unchanged.
      /// </summary>
      public int status { get; set; }
    }
    #endregion

    /// <summary>
    /// 创建线下单
    /// </summary>
    public class W7099offlineOrderCreatedApiClient : BaseOrderRestApiClient<S7099offlineOrderCreated, R7099offlineOrderCreated> {

      /// <summary>
      ///传参
      /// </summary>
      public S7099offlineOrderCreated Sender { get; set; }

      /// <summary>
      /// Besides the usual sender, this constructor builds both nested request bodies and stamps
      /// the same client fields on each.
      /// </summary>
      public W7099offlineOrderCreatedApiClient() {
        Sender = GetSender();

        // Both nested objects must exist before the assignments below, which would otherwise throw
        // NullReferenceException.
        Sender.orderCreateCondition = new OrderCreateCondition();
        Sender.shopCar704Condition = new ShopCar704Condition();

        // Each chained assignment writes orderCreateCondition first, then copies the same value
        // into shopCar704Condition, so both bodies carry identical values. The values are read
        // once here: a token or language that changes later is not picked up, so a new client is
        // needed for fresh values.
        Sender.shopCar704Condition.grp = Sender.orderCreateCondition.grp = QuavoTor.Config.AppGrp;
        Sender.shopCar704Condition.lang = Sender.orderCreateCondition.lang = QuavoTor.Common.Utility.DeviceHelper.OSLanguage;
        Sender.shopCar704Condition.platform = Sender.orderCreateCondition.platform = QuavoTor.Config.AppPlatform;
        Sender.shopCar704Condition.ver = Sender.orderCreateCondition.ver = QuavoTor.Config.AppVersion;
        // src is a fixed literal, not read from configuration.
        Sender.shopCar704Condition.src = Sender.orderCreateCondition.src = "default";
        Sender.shopCar704Condition.token = Sender.orderCreateCondition.token = QuavoTor.Logic.Manager.BaseManager.Token;
        Sender.shopCar704Condition.did = Sender.orderCreateCondition.did = QuavoTor.Common.Utility.DeviceHelper.DeviceId;
        Sender.shopCar704Condition.mac = Sender.orderCreateCondition.mac = QuavoTor.Common.Utility.DeviceHelper.MacAddr;
        Sender.shopCar704Condition.imei = Sender.orderCreateCondition.imei = QuavoTor.Common.Utility.DeviceHelper.MacAddr;
      }

      #region override
      /// <summary>
      /// api标识
      /// </summary>
      protected override string RestApiTag { get { return "/api/order/7099/v1/offlineOrderCreated "; } }

      /// <summary>
      /// 通讯RestApi
      /// </summary>
      /// <returns></returns>
      public override R_Rest_InfoResult<R7099offlineOrderCreated> ExecutePost() {
        return PostInfo(Sender, "");
      }
      #endregion
    }

    /// <summary>
    /// Outer body of the offline order request; its two nested members are created by the client
    /// constructor, not by this class.
    /// </summary>
    public class S7099offlineOrderCreated : S_Base {
      public OrderCreateCondition orderCreateCondition { get; set; }
      public ShopCar704Condition shopCar704Condition { get; set; }
    }

    /// <summary>
    /// Order part of the request. Its four lists start as null and must be assigned by the caller
    /// when the order needs cart lines, coupons or dealers.
    /// </summary>
    public class OrderCreateCondition : S_Base {
      public string addressId { get; set; }
      public string apiBusId { get; set; }
      public bool apiFrom { get; set; }
      public string apiOrderDate { get; set; }
      public string apiOrderSource { get; set; }
      public string apiRemark { get; set; }
      public string areaSysNo { get; set; }
      public string binding { get; set; }
      public string customerId { get; set; }
      /// <summary>
      /// Each cart entry pairs a cart id with a quantity.
      /// </summary>
      public System.Collections.Generic.List<OrderCreateConditionShopCarInfo> carList { get; set; }
      public System.Collections.Generic.List<OrderCreateConditionCashCouponInfo> cashCouponList { get; set; }
      public System.Collections.Generic.List<OrderCreateConditionCouponInfo> couponList { get; set; }
      public System.Collections.Generic.List<OrderCreateConditionCustomerInfo> dealerList { get; set; }
      public string invoiceSysNo { get; set; }
      public string offlineOrderType { get; set; }
      public string orderNo { get; set; }
      public string paySysNo { get; set; }
      public string preOrderNo { get; set; }
      public string shipSysNo { get; set; }
      public string spbillCreateIp { get; set; }
    }

    public class OrderCreateConditionShopCarInfo {
      public int carId { get; set; }
      public int prodNum { get; set; }
    }

    public class OrderCreateConditionCashCouponInfo {
      /// <summary>
      /// voucher is a double, unlike the string amounts used elsewhere in these bodies.
      /// </summary>
      public double voucher { get; set; }
    }

    public class OrderCreateConditionCouponInfo {
      public string couponId { get; set; }
    }

    public class OrderCreateConditionCustomerInfo {
      public string inviter { get; set; }
      public string payInfo { get; set; }
      public string preOrderId { get; set; }
      public string remark { get; set; }
    }

    /// <summary>
    /// Cart part of the request; prodInfos starts as null and must be assigned by the caller.
    /// </summary>
    public class ShopCar704Condition : S_Base {
      public string customerId { get; set; }
      public string filterDealerId { get; set; }
      public string preOrderNo { get; set; }
      public System.Collections.Generic.List<ProdInfo704Condition> prodInfos { get; set; }
      public string proxiedStoreCustomerId { get; set; }
      public int taskId { get; set; }
      public string offlineOrderType { get; set; }
      /// <summary>
      /// isShow and opType are sent as "1" unless the caller overrides them.
      /// </summary>
      public string isShow { get; set; } = "1";
      public string opType { get; set; } = "1";
    }

    public class ProdInfo704Condition {
      public string apiOrderSource { get; set; }
      public string apiProdPrice { get; set; }
      public int carId { get; set; }
      /// <summary>
      /// Defaults to BaseManager.DealerId as read when each item is created, so items built before
      /// the dealer id changes keep the old value; realDealerId has no default.
      /// </summary>
      public string dealerId { get; set; } = QuavoTor.Logic.Manager.BaseManager.DealerId;
      public string isChoose { get; set; }
      public string prodCode { get; set; }
      public string prodId { get; set; }
      public int prodNum { get; set; }
      public string prodType { get; set; }
      public string promotionActivityProdId { get; set; }
      public string realDealerId { get; set; }
      public string sonProd { get; set; }
      public string unityName { get; set; }
      /// <summary>
      /// unitycount and prodNum are ints and default to 0.
      /// </summary>
      public int unitycount { get; set; }
    }

    /// <summary>
    /// Reply of the order creation. Almost every field arrives as a string; otherReduceList is null
    /// when the key is absent.
    /// </summary>
    public class R7099offlineOrderCreated {
      public string alipay { get; set; }
      public string backUrl { get; set; }
      public string exceptionOrder { get; set; }
      public string isNeedPay { get; set; }
      public string nonceStr { get; set; }
      public string orderContent { get; set; }
      public string orderCost { get; set; }
      public string orderName { get; set; }
      public string orderNo { get; set; }
      public OrderCreateVOReduceInfo[] otherReduceList { get; set; }
      public string otherTotal { get; set; }
      public string package { get; set; }
      public string payDiscountType { get; set; }
      public string payOccurrenceDiscount { get; set; }
      public string paymethod { get; set; }
      public string prepayId { get; set; }
      public string sign { get; set; }
      public string timeStamp { get; set; }
      public string type { get; set; }
      public string voucher { get; set; }
    }

    /// <summary>
    /// One discount entry of otherReduceList; every field is a string.
    /// </summary>
    public class OrderCreateVOReduceInfo {
      public string payDiscount { get; set; }
      public string payType { get; set; }
      public string reduceType { get; set; }
    }
}

namespace WelneTia.Logic.ApiClient {
    using System;
    using System.Collections.Generic;
    using GalaSoft.MvvmLight.Ioc;
    using Newtonsoft.Json;
    using QuavoTor.Logic.ApiClient;
    using QuavoTor.Logic.ApiClient.RestApi;
    using QuavoTor.Logic.Manager;
    using QuavoTor.Model.Contract;

    #region 1.查询中心
    #region 1-1 基础数据  (商品大分类,配送方式,商品可用赠送积分,支付方式,支持的优惠券列表,支持的现金券列表,商品查询范围,是否手机号是否被注册,个人积分查询,订单服务类型,服务拓展类型)
    /// <summary>
    /// 获取门店地址信息
    /// </summary>
    public class W11902getCustomerAddressApiClient : BaseCustomerRestApiClient<S11902getCustomerAddress, R11902getCustomerAddress> {

      /// <summary>
      ///传参
      /// </summary>
      public S11902getCustomerAddress Sender { get; set; }

      /// <summary>
      /// Same Sender pattern; StoreManager.GetStoreAddressInfo fills only storeCustomerId before
      /// posting.
      /// </summary>
      public W11902getCustomerAddressApiClient() {
        Sender = GetSender();
      }

      #region override
      /// <summary>
      /// api标识
      /// </summary>
      protected override string RestApiTag { get { return "/api/customer/security/11902/v1/getCustomerAddress"; } }

      /// <summary>
      /// 通讯RestApi
      /// </summary>
      /// <returns></returns>
      public override R_Rest_InfoResult<R11902getCustomerAddress> ExecutePost() {
        return PostInfo(Sender, "");
      }
      #endregion
    }

    public class S11902getCustomerAddress : S_Base {
      /// <summary>
      /// The C# name differs from the wire name: the value is serialized under the JSON key
      /// customerId.
      /// </summary>
      [JsonProperty("customerId")]
      public string storeCustomerId { get; set; }

      public string address { get; set; }
      public string addressId { get; set; }
      public string areaSysNo { get; set; }
      public string mobile { get; set; }
      public string name { get; set; }
      public string opType { get; set; }
      public string phone { get; set; }
      /// <summary>
      /// An int, so it is sent as 0 when not set, unlike the string fields beside it, which are
      /// null by default.
      /// </summary>
      public int proxiedStoreCustomerId { get; set; }
      public string regionCode { get; set; }
      public string zipCode { get; set; }
    }

    /// <summary>
    /// addresses is null when the reply has no such key.
    /// </summary>
    public class R11902getCustomerAddress {
      public System.Collections.Generic.List<CrmWsAddressVO> addresses { get; set; }
      public string type { get; set; }
    }

    public class CrmWsAddressVO {
      public string address1 { get; set; }
      public string address2 { get; set; }
      public string addressId { get; set; }
      public AreaInfoVO areaInfo { get; set; }
      public string birthday { get; set; }
      public string city { get; set; }

      /// <summary>
      /// Binds to the JSON key spelled exactly "defalut"; the string must match what the server
      /// sends, or Default stays false.
      /// </summary>
      [JsonProperty("defalut")]
      public bool Default { get; set; }

      public string email { get; set; }
      public string firstName { get; set; }
      public string gender { get; set; }
      public string id { get; set; }
      public string lastName { get; set; }
      public string mobile { get; set; }
      public string phone { get; set; }
      public string phoneExt { get; set; }
      public string province { get; set; }
      public string regionCode { get; set; }
      public string zip { get; set; }
    }

    /// <summary>
    /// Area, city and province each carry a name and a sysNo.
    /// </summary>
    public class AreaInfoVO {
      public AreaVO area { get; set; }
      public CityVO city { get; set; }
      public ProvinceVO province { get; set; }
    }

    public class AreaVO {
      public string name { get; set; }
      public string sysNo { get; set; }
    }

    public class CityVO {
      public string name { get; set; }
      public string sysNo { get; set; }
    }

    public class ProvinceVO {
      public string name { get; set; }
      public string sysNo { get; set; }
    }

    /// <summary>
    /// 获取门店基础数据字典
    /// </summary>
    public class W350StoresInfoDict : BaseApiClient<S350StoreInfoDict, R350StoreInfoDict> {

      /// <summary>
      /// Unlike the REST clients, this one names its endpoint by the numeric tag 350 instead of a
      /// path.
      /// </summary>
      protected override Int16 ApiTag { get { return 350; } }

      /// <summary>
      /// private set: only the class can replace the sender object, but callers still set its
      /// fields, such as dictid.
      /// </summary>
      public S350StoreInfoDict Sender { get; private set; }

      /// <summary>
      /// 构造
      /// </summary>
      public W350StoresInfoDict() {
        Sender = GetSender();
      }

      /// <summary>
      /// Sends Sender through GetInfo rather than PostInfo.
      /// </summary>
      public override R_InfoResult<R350StoreInfoDict> Execute() {
        return GetInfo(Sender);
      }
    }

    public class S350StoreInfoDict : S_Base {
      /// <summary>
      /// Expects one of the Dict_Id keys.
      /// </summary>
      public string dictid { get; set; }
    }

    /// <summary>
    /// Dictionary keys sent as dictid; for example GetStoreInfoDict(Dict_Id.GENDER, ...) sends
    /// dictid "gender" and receives that dictionary's items.
    /// </summary>
    public class Dict_Id {
      public const string MANAGER_FORM = "storeManagementForm";//门店和经销商的关系(将加盟的类型转换为这个经销商对门店的管理形式) 1:直营，2：加盟
      public const string MANAGER_NUM = "storeManagerNum"; //门店数量
      public const string MANAGER_RANGE = "storeManageRange"; //管理省份，管理当地，管理全国
      public const string MANAGER_CHAIN = "storeMonomerChain"; //单体连锁
      public const string BRANDCHANNEL = "brandChannel";//品牌渠道
      public const string BUNS_CATEGORY = "brandCatalog";//业态
      public const string ACREAGE = "storeArea";//面积
      public const string TRADING_AREA = "storeBusinessArea";//商圈
      public const string PAY_MOBILE = "storeMobilePay";//支持的手机支付列表
      public const string COUNTERQUANTITY = "counterQuantity";  //柜台数量
      public const string GENDER = "gender";  //性别
      public const string OFFLINE_STORE_TYPE = "offlineStoreType";//线下店类型
      public const string OFFLINE_ORDER_TYPE = "offlineOrderType";//线下店订单类型
    }

    /// <summary>
    /// items is an array, null when the reply has no items key.
    /// </summary>
    public class R350StoreInfoDict {
      public string dictId { get; set; }
      public StoreInfoDictItem[] items { get; set; }
      public string type { get; set; }
    }

    /// <summary>
    /// itemId is an int and itemCode and itemName are strings.
    /// </summary>
    public class StoreInfoDictItem {
      public string itemCode { get; set; }
      public int itemId { get; set; }
      public string itemName { get; set; }
    }

    #endregion

    #endregion
    #region 3.Modify 修改级 (商品评价,修改状态,修改个人资料,添加库存商品,修改购物车,质保管理,删除库存商品)
    #region 3-1 门店资料修改级
    /// <summary>
    /// Same Sender pattern; the reply is typed as object, so only the result wrapper reports
    /// success.
    /// </summary>
    public class W21807StoreRechargeApiClient : BaseCustomerRestApiClient<S21807StoreRecharge, object> {

      public S21807StoreRecharge Sender { get; set; }

      public W21807StoreRechargeApiClient() {
        Sender = GetSender();
      }

      #region override
      /// <summary>
      /// api标识
      /// </summary>
      protected override string RestApiTag { get { return "/api/accountinfo/21807/v1/storeRecharge"; } }

      /// <summary>
      /// 通讯RestApi
      /// </summary>
      /// <returns></returns>
      public override R_Rest_InfoResult<object> ExecutePost() {
        return PostInfo(Sender, "");
      }
      #endregion
    }

    public class S21807StoreRecharge : S_Base {
      /// <summary>
      /// Both amounts are whole ints, so fractional values cannot be expressed in this body.
      /// </summary>
      public int giveAmount { get; set; }
      public int rechargeAmount { get; set; }
      public string remark { get; set; }
      public int storeId { get; set; }

      /// <summary>
      /// Defaults to BaseManager.CustomerId as read when the sender object is created. Like
      /// operatorName below, it is not refreshed if that value changes before posting.
      /// </summary>
      [JsonProperty("operator")]
      public string Operator { get; set; } = QuavoTor.Logic.Manager.BaseManager.CustomerId;
      public string operatorName { get; set; } = QuavoTor.Logic.Manager.BaseManager.CurrentUserStoreName;
    }
    #endregion

    #region 3-2 门店预下单白名单调整
    /// <summary>
    /// Same Sender pattern; callers set the array of whitelist changes before posting.
    /// </summary>
    public class W11237addOrModifyPreOrderWhiteListApiClient : BaseCustomerRestApiClient<S11237addOrModifyPreOrderWhiteList, object> {

      /// <summary>
      ///传参
      /// </summary>
      public S11237addOrModifyPreOrderWhiteList Sender { get; set; }

      public W11237addOrModifyPreOrderWhiteListApiClient() {
        Sender = GetSender();
      }

      #region override
      /// <summary>
      /// api标识
      /// </summary>
      protected override string RestApiTag { get { return "/api/dealer/11237/v1/addOrModifyPreOrderWhiteList"; } }

      /// <summary>
      /// 通讯RestApi
      /// </summary>
      /// <returns></returns>
      public override R_Rest_InfoResult<object> ExecutePost() {
        return PostInfo(Sender, "");
      }
      #endregion
    }

    public class S11237addOrModifyPreOrderWhiteList : S_Base {
      /// <summary>
      /// Null until the caller assigns the array; each entry carries a partner code, partner type
      /// and relation status.
      /// </summary>
      public WhiteListModifyInfo[] preOrderWhiteListModifyInfos { get; set; }
    }

    public class WhiteListModifyInfo {
      public string partnerPoiCode { get; set; }
      public string partnerPoiType { get; set; }
      public string relationStatus { get; set; }
    }

    public class R11237addOrModifyPreOrderWhiteList {
      /// <summary>
      /// content is false when the key is absent.
      /// </summary>
      public bool content { get; set; }
    }
    #endregion
    #endregion

    #region 4.commit 提交级(个人编辑,新建订单,提交商品调货单,入库回滚（MAL用）,评价订单,售后添加,发送验证码给手机,添加商品到购物车,PAD初始化等)
    #region 4-1 个人维护类(更改手机号,注册,绑定,找回密码,意见反馈,修改头像)
    /// <summary>
    /// The constructor comes before the Sender property here, but it works the same way as in the
    /// other clients.
    /// </summary>
    public class W229009findPromotionActivityList : BaseActivityRestApiClient<S229009PromotionActivityList, R_List<R229009PromotionActivityList>> {
      public W229009findPromotionActivityList() {
        Sender = GetSender();
      }

      /// <summary>
      ///传参
      /// </summary>
      public S229009PromotionActivityList Sender { get; set; }

      #region override
      /// <summary>
      /// api标识
      /// </summary>
      protected override string RestApiTag { get { return "/api/dealer/229009/v1/findPromotionActivityList "; } }

      /// <summary>
      /// 通讯RestApi
      /// </summary>
      /// <returns></returns>
      public override R_Rest_InfoResult<R_List<R229009PromotionActivityList>> ExecutePost() {
        return PostInfo(Sender, "");
      }
      #endregion
    }

    /// <summary>
    /// Query filters; sourceType and type default to 1, while pageNo and pageSize stay 0 unless
    /// set.
    /// </summary>
    public class S229009PromotionActivityList : S_Base {
      public string activityNum { get; set; }
      public string activityName { get; set; }
      public string endTime { get; set; }
      public string isDelete { get; set; }
      public int pageNo { get; set; }
      public int pageSize { get; set; }
      public string pricetype { get; set; }
      public string startTime { get; set; }
      public string status { get; set; }
      public int sourceType { get; set; } = 1;
      public int type { get; set; } = 1;
    }

    /// <summary>
    /// Activity row of the list reply; every field, counts included, is a string.
    /// </summary>
    public class R229009PromotionActivityList {
      public string activityId { get; set; }
      public string activityName { get; set; }
      public string startTime { get; set; }
      public string endTime { get; set; }
      public string status { get; set; }
      public string pricetype { get; set; }
      public string isDelete { get; set; }
      public string type { get; set; }
      public string sourceType { get; set; }
      public string storeCount { get; set; }
      public string orderCount { get; set; }
      public string created { get; set; }
      public string createdBy { get; set; }
      public string updated { get; set; }
      public string updatedBy { get; set; }
      public string activityNum { get; set; }
      public string updatedName { get; set; }
    }
    #endregion
    public class W229008saveOrEditActivityApiClient : BaseActivityRestApiClient<S229010saveOrEditActivity, R229008saveOrEditActivity> {

      /// <summary>
      ///传参
      /// </summary>
      public S229010saveOrEditActivity Sender { get; set; }

      /// <summary>
      /// Besides creating the sender, the constructor fills the operator fields.
      /// </summary>
      public W229008saveOrEditActivityApiClient() {
        Sender = GetSender();
        // Copies whatever customerId the sender holds right after GetSender; setting customerId
        // later does not update Operator. OperatorName is read from
        // BaseManager.CurrentUserStoreName at the same moment.
        Sender.Operator = Sender.customerId;
        Sender.OperatorName = QuavoTor.Logic.Manager.BaseManager.CurrentUserStoreName;
      }

      #region override
      /// <summary>
      /// api标识
      /// </summary>
      protected override string RestApiTag { get { return "/api/dealer/229008/v1/saveOrEditActivity"; } }

      /// <summary>
      /// 通讯RestApi
      /// </summary>
      /// <returns></returns>
      public override R_Rest_InfoResult<R229008saveOrEditActivity> ExecutePost() {
        return PostInfo(Sender, "");
      }
      #endregion
    }
    #endregion
}

/*
 * Holds static store operations used by the UI. Each one creates a new API client, copies its
 * arguments into the client or its Sender, starts an asynchronous call and hands the reply to the
 * caller's callback. Some unpack the reply into plain values, while others pass the whole result
 * wrapper through. No state is kept between calls.
 */
using WelneTia.Logic.ApiClient;
using WelneTia.Model.Bindable;
using WelneTia.Model.Contract;
using QuavoTor.Model.Contract;
using QuavoTor.Service.Pagination;
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelneTia.Logic.Manager {
    public static class StoreManager {

        /// <summary>
        /// 获取门店列表
        /// </summary>
        /// <param name="paginationParam"></param>
        /// <param name="resultAction"></param>
        public static void GetStoreList(PaginationParam paginationParam, Action<R950Store, string, bool> resultAction) {
            // Page settings are copied only when paginationParam is given; otherwise the client
            // keeps its own paging values.
            W950StoresQueryApiClient api = new W950StoresQueryApiClient();
            if (paginationParam!=null) {
                api.PageNo = paginationParam.PageNumber;
                api.PageSize = paginationParam.PageCount;
            }
            api.ExecuteAsync((res) => {
                // Passes the payload, the message and the GotData flag; resultAction is not
                // null-checked.
                resultAction.Invoke(res.JData, res.Msg, res.GotData());
            });
        }

        /// <summary>
        /// 获取门店SR列表
        /// </summary>
        /// <param name="storeModel"></param>
        /// <param name="resultAction"></param>
        public static void GetStoreSrList(ShowStoreModel storeModel, Action<List<StoreSr>, string> resultAction) {

            W952StoreSrApiClient api = new W952StoreSrApiClient();
            // storeModel and its Info must not be null, since salerPoiCode is read without null
            // checks.
            api.SalerPoiCode = storeModel.Info.salerPoiCode.ToString();
            api.ExecuteAsync((res) => {
                // Gives null instead of a list when the reply has no data or no list.
                resultAction.Invoke(res.JData?.list?.ToList(), res.Msg);
            });

        }

        /// <summary>
        /// 修改门店
        /// </summary>
        /// <param name="modify"></param>
        /// <param name="resultAction"></param>
        public static void SubmitStoreChanges(StoreChannelModify modify, Action<bool, string> resultAction) {
            // API客户端
            if (modify != null) {
                // When modify is null nothing is sent and resultAction is never called.
                W954StoreChannelModifyApiClient api = new W954StoreChannelModifyApiClient();
                api.conditions = modify;
                api.ExecuteAsync((res) => {
                    resultAction.Invoke(res.GotData(), res.Msg);
                });
            }
        }

        /// <summary>
        /// 获取门店充值记录
        /// </summary>
        /// <param name="storeId"></param>
        /// <param name="paginationParam"></param>
        /// <param name="resultAction"></param>
        public static void GetStoreRechargeLog(int storeId, PaginationParam paginationParam, Action<R_Rest_InfoResult<R_List<R11806StoreRechargeLog>>> resultAction) {
            // API客户端
            W21806StoreRechargeLogApiClient api = new W21806StoreRechargeLogApiClient();
            // Always requests the first page of 50 records.
            api.Sender.pageNo = 1;
            api.Sender.pageSize = 50;
            api.Sender.storeId = storeId;
            // 请求
            api.ExecutePostAsync(resultAction);
        }

        /// <summary>
        /// 获取门店充值状态
        /// </summary>
        /// <param name="resultAction"></param>
        public static void GetStoreRechargeStatus(Action<R_Rest_InfoResult<R_RechargeOpStatus>> resultAction) {
            // API客户端
            var api = new W21805GetRechargeOpStatusApiClient();
            api.ExecutePostAsync(resultAction);
        }

        /// <summary>
        /// 获取门店基础数据
        /// </summary>
        /// <param name="dict_id">门店专用</param>
        /// <param name="action"></param>
        public static void GetStoreInfoDict(string dict_id, Action<R_InfoResult<R350StoreInfoDict>> action) {
            var api = new W350StoresInfoDict();
            // Pass one of the Dict_Id keys, for example Dict_Id.GENDER.
            api.Sender.dictid = dict_id;
            api.ExecuteAsync(action);
        }

        /// <summary>
        /// 获取门店地址信息
        /// </summary>
        /// <param name="storeCustomerId"></param>
        /// <param name="action"></param>
        public static void GetStoreAddressInfo(string storeCustomerId, Action<bool, string, R11902getCustomerAddress> action) {
            var api = new W11902getCustomerAddressApiClient();
            api.Sender.storeCustomerId = storeCustomerId;
            api.ExecutePostAsync((res) => {
                // action may be null; the request is still sent and the result is dropped. The
                // callback gets the GotData flag, subMessage and the address reply.
                action?.Invoke(res.GotData(),res.subMessage,res.data);
            });
        }

        /// <summary>
        /// 获取地址行政区域
        /// </summary>
        /// <param name="regionCode"></param>
        /// <param name="action"></param>
        public static void GetRegion(string regionCode, Action<R_InfoResult<R399Config<Region399>>> action) {
            var api = new W399RegionListApiClient { Code = regionCode };
            api.ExecuteAsync(action);
        }

        /// <summary>
        /// 修改门店充值开关
        /// </summary>
        /// <param name="opType"></param>
        /// <param name="resultAction"></param>
        public static void ModifyStoreRechargeStatus(int opType, Action<R_Rest_InfoResult<object>> resultAction) {
            var api = new W21804ModifyRechargeOpStatusApiClient();
            // opType is sent as the new switch status.
            api.Sender.status = opType;
            api.ExecutePostAsync(resultAction);
        }

        /// <summary>
        /// 门店充值
        /// </summary>
        /// <param name="storeId"></param>
        /// <param name="rechargeAmount"></param>
        /// <param name="presentAmount"></param>
        /// <param name="remark"></param>
        /// <param name="resultAction"></param>
        public static void SubmitStoreRecharge(int storeId,int rechargeAmount,int presentAmount,string remark,Action<R_Rest_InfoResult<object>> resultAction) {
            var api = new W21807StoreRechargeApiClient();
            api.Sender.storeId = storeId;
            api.Sender.rechargeAmount = rechargeAmount;
            api.Sender.remark = remark;
            // presentAmount becomes giveAmount; the operator fields are the defaults captured when
            // the sender was created.
            api.Sender.giveAmount = presentAmount;
            api.ExecutePostAsync(resultAction);
        }
    }
}

/*
 * Wraps the dealer-side salesman, store binding, task and visit plan API calls behind static
 * methods, so callers do not build request clients themselves. Each method creates a fresh request
 * client, copies its arguments or the view model's values into the client's Sender, and posts the
 * request. Most methods post asynchronously and reduce the response to a success flag from
 * GotData(), the subMessage text and the data payload before invoking the caller's callback. A few
 * methods pass the raw response on instead, and one method blocks on a synchronous post. No state
 * is kept between calls, so the methods can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelneTia.Logic.ApiClient;
using WelneTia.Model.Bindable;
using QuavoTor;
using QuavoTor.Common.Serializer;
using QuavoTor.Global.Extension;
using QuavoTor.Model.Contract;
using QuavoTor.Service.Pagination;

namespace WelneTia.Logic.Manager
{
    /// <summary>
    /// 业代业务管理逻辑
    /// </summary>
    public static class SfaSrManager
    {
        #region 门店绑定

        /// <summary>
        /// 查询门店列表信息
        /// </summary>
        /// <param name="filter">过滤条件</param>
        /// <param name="pageNo">页码</param>
        /// <param name="pageSize">每页数据数量</param>
        /// <param name="complateAction">完成后执行</param>
        public static void QueryStoreList(ShowStoreFilterModel filter, int pageNo, int pageSize, Action<bool, string, R_List<R98001dealerFindBindStores>> complateAction)
        {
            // Builds the store-list query from the filter's search fields and the paging values.
            W98001dealerFindBindStoresApiClient api = new W98001dealerFindBindStoresApiClient();
            // Every Sender field, including pageNo and pageSize, is assigned only inside this
            // block, so a null filter posts the client's default field values.
            if (filter != null)
            {
                // The saler type is sent only when the source channel key is not "0"; for key "0",
                // offlineSalerType keeps the client's default value.
                if (filter.SourceChannel.Key != "0")
                {
                    api.Sender.offlineSalerType = filter.SalerType.Key;
                }

                api.Sender.offline = filter.SourceChannel.Key;
                api.Sender.pageNo = pageNo;
                api.Sender.pageSize = pageSize;
                api.Sender.storeName = filter.StoreName;
                api.Sender.storeMobile = filter.StoreMobile;
                api.Sender.city = filter.City;
                api.Sender.county = filter.County;
                api.Sender.village = filter.Village;
                api.Sender.address = filter.StoreAddr;
                api.Sender.srName = filter.SrName;
                api.Sender.srCode = filter.SrCode;
                api.Sender.priceTypeId = filter.SelectedChannel.pricetypeId;
                api.Sender.status = filter.SelectedStatus.Key;
            }

            // GotData() becomes the success flag and subMessage the message, and the callback
            // receives only result.data. The ?. call lets a caller pass a null callback and simply
            // fire the request.
            api.ExecutePostAsync(result => complateAction?.Invoke(result.GotData(), result.subMessage, result.data), true);
        }

        /// <summary>
        /// 查询门店列表信息
        /// </summary>
        /// <param name="filter">过滤条件</param>
        /// <param name="currentPagination">当前页码信息</param>
        /// <param name="complateAction">完成后执行</param>
        public static void QueryStoreList(ShowStoreFilterModel filter, PaginationParam currentPagination, Action<bool, string, R_List<R98001dealerFindBindStores>> complateAction)
        {
            // PageNumber is sent as pageNo and PageCount as pageSize, so PageCount is used as the
            // number of rows per page.
            QueryStoreList(filter, currentPagination.PageNumber, currentPagination.PageCount, complateAction);
        }

        /// <summary>
        /// 取消门店绑定
        /// </summary>
        /// <param name="storeIds">门店id</param>
        /// <param name="complateAction">完成后执行</param>
        public static void CancelStoreBind(string[] storeIds, Action<bool, string, object> complateAction)
        {
            // Operation type 1 sends only the store code list; the source, target and
            // salesman-list fields are posted as null.
            OperateBind(1, null, null, null, storeIds, complateAction);
        }

        /// <summary>
        /// 绑定门店
        /// </summary>
        /// <param name="srCode">业代编号</param>
        /// <param name="storeIds">门店id</param>
        /// <param name="complateAction">完成后执行</param>
        public static void BindStoresToSr(string srCode, string[] storeIds, Action<bool, string, object> complateAction)
        {
            // srCode is passed in OperateBind's newSrCode slot, so it is posted as toSrCode
            // together with the store codes under operation type 0.
            OperateBind(0, null, srCode, null, storeIds, complateAction);
        }

        #endregion

        #region 业代绑定

        /// <summary>
        /// 查询业代门店绑定的门店列表
        /// </summary>
        /// <param name="filter">查询过滤条件</param>
        /// <param name="paginationParam">分页条件</param>
        /// <param name="complateAction">完成后执行</param>
        public static void QuerySrBindingStoreList(ShowStoreFilterModel filter, PaginationParam paginationParam, Action<bool, string, R_List<R98001dealerFindBindStores>> complateAction)
        {
            // Always requests page 1 with Consts.MaxPageSize_ListQuery rows, so the result is one
            // page as large as that constant allows.
            QueryStoreList(filter, 1, Consts.MaxPageSize_ListQuery, complateAction);
        }

        /// <summary>
        /// 查询业代访问的门店列表（含序号）
        /// </summary>
        /// <param name="srCode">业代编号</param>
        /// <returns></returns>
        public static List<SrBindStore> QuerySrBindingStoreList(string srCode)
        {
            // Unlike the other queries, this overload posts synchronously and returns the rows
            // directly, so the calling thread waits for the response.
            var api = new W98006findSrVisitStoreApiClient();
            api.Sender.srCode = srCode;
            // Only srCode and pageSize are set; the page number is left at the client's default.
            api.Sender.pageSize = Consts.MaxPageSize_ListQuery;
            var result = api.ExecutePost();
            // A null response or a null data object produces an empty list, so callers get a list
            // rather than null in those cases.
            if (result?.data != null)
            {
                return result.data.data.ToList();
            }

            return new List<SrBindStore>();
        }

        #endregion

        #region 业代任务

        /// <summary>
        /// 获取业代任务列表
        /// </summary>
        /// <param name="complateAction">完成后执行</param>
        public static void QuerySrTaskList(Action<bool, string, List<R98007findSrTask>> complateAction)
        {
            // No request fields are set, so the server decides which tasks the list contains.
            W98007findSrTaskListApiClient api = new W98007findSrTaskListApiClient();
            api.ExecutePostAsync(result => complateAction?.Invoke(result.GotData(), result.subMessage, result.data), true);
        }

        /// <summary>
        /// 删除业代任务
        /// </summary>
        /// <param name="taskIds">任务ids</param>
        /// <param name="complateAction">完成后执行</param>
        public static void DeleteSrTaskList(string[] taskIds, Action<bool, string, Object> complateAction)
        {
            var api = new W98009deleteSrTaskByIdsApiClient();
            // The task ids go through as given; an empty array is posted unchanged.
            api.Sender.ids = taskIds;
            api.ExecutePostAsync(result => complateAction?.Invoke(result.GotData(), result.subMessage, result.data), true);
        }

        /// <summary>
        /// 添加业代任务
        /// </summary>
        public static void SaveSrTaskList(ShowVisitTaskModel task, Action<bool, string, Object> complateAction)
        {
            W98010addSrTaskApiClient api = new W98010addSrTaskApiClient();
            api.Sender.taskName = task.TaskName;
            // Converts the Required flag to the string codes the request uses, for example
            // Required = true is sent as taskStatus "1".
            api.Sender.taskStatus = task.Required ? "1" : "0";
            api.Sender.taskType = task.TaskType.Key;
            // A salesman list is sent only for tasks limited to some salesmen. Otherwise
            // srCodeList keeps the client's default value. The codes come from each entry's
            // SfaSrData.id.
            if (task.IsPartSr)
            {
                api.Sender.srCodeList = task.SrList.Select(s => s.SfaSrData.id).ToArray();
            }

            // Task type "1" needs extra settings, so taskInfo is serialized to JSON and sent as
            // typeParam. Other task types post no typeParam value.
            if (task.TaskType.Key == "1")
            {
                //拜访照片附加信息
                string typeParam = JsonNetSerializer.Serialize(task.taskInfo);
                api.Sender.typeParam = typeParam;
            }

            // Unlike the query methods, the callback's third argument is the whole response
            // object, not result.data.
            api.ExecutePostAsync(result => complateAction?.Invoke(result.GotData(), result.subMessage, result), true);
        }

        /// <summary>
        /// 编辑业代任务
        /// </summary>
        public static void EditSrTaskList(ShowVisitTaskModel task, Action<bool, string, Object> complateAction)
        {
            // An update sends only the id, the name and, for tasks limited to some salesmen, the
            // salesman codes; Required and TaskType are not posted here.
            W98011updateSrTaskApiClient api = new W98011updateSrTaskApiClient();
            // task.Info supplies the existing task's id, so this method expects a task that was
            // loaded from the server.
            api.Sender.id = task.Info.id;
            api.Sender.taskName = task.TaskName;
            if (task.IsPartSr)
            {
                api.Sender.srCodeList = task.SrList.Select(s => s.SfaSrData.id).ToArray();
            }
            api.ExecutePostAsync(result => complateAction?.Invoke(result.GotData(), result.subMessage, result), true);
        }

        #endregion

        #region 业代巡店

        /// <summary>
        /// 获取业代列表
        /// </summary>
        /// <param name="filter">条件过滤器</param>
        /// <param name="currentPagination">当前页码信息</param>
        /// <param name="complateAction">完成后执行</param>
        public static void QuerySrList(ShowSrFilterModel filter, PaginationParam currentPagination, Action<bool, string, R_List<R98029getSfaDealerSrBinding>> complateAction)
        {
            // Copies the filter's mobile, name and visit date range and the paging values into the
            // salesman binding query.
            W98029getSfaDealerSrBindingApiClient api = new W98029getSfaDealerSrBindingApiClient();
            api.Sender.pageNo = currentPagination.PageNumber;
            api.Sender.pageSize = currentPagination.PageCount;
            api.Sender.mobile = filter.Mobile;
            api.Sender.srName = filter.SrName;
            api.Sender.visitTimeStart = filter.VisitBeginDate;
            api.Sender.visitTimeEnd = filter.VisitEndDate;
            api.ExecutePostAsync(result => complateAction?.Invoke(result.GotData(), result.subMessage, result.data), true);
        }

        /// <summary>
        /// 重置业代下计划拜访列表
        /// </summary>
        /// <param name="sr">业代</param>
        /// <param name="filter">筛选条件</param>
        /// <param name="currentPagination">分页信息</param>
        /// <param name="complateAction">完成操作</param>
        public static void QuerySrVisitPlan(ShowSrModel sr, ShowSrFilterModel filter, PaginationParam currentPagination, Action<bool, string, R_List<R98065findSrVisitPlanCollect>> complateAction)
        {
            // The salesman is identified by sr.SfaSrData.id, and the filter's begin and end dates
            // are sent as the lower and upper plan-date bounds.
            var api = new W98065findSrVisitPlanCollectListApiClient();
            api.Sender.srCode = sr.SfaSrData.id;
            api.Sender.geGreated = filter.VisitBeginDate;
            api.Sender.leGreated = filter.VisitEndDate;
            api.Sender.pageNo = currentPagination.PageNumber;
            api.Sender.pageSize = currentPagination.PageCount;
            api.ExecutePostAsync(result => complateAction?.Invoke(result.GotData(), result.subMessage, result.data), true);
        }

        /// <summary>
        /// 删除业代拜访计划
        /// </summary>
        /// <param name="srCode">业代id</param>
        /// <param name="dateList">拜访时间</param>
        /// <param name="action">完成操作</param>
        public static void SrDeleteVisitPlan(string srCode, string[] dateList, Action<R_Rest_InfoResult<object>> action)
        {
            // The raw response is handed to action without being reduced to flag, message and
            // data, so the caller reads the result itself.
            var api = new W98066deleteSrVisitPlanCollectApiClient();
            api.Sender.srCode = srCode;
            // Each entry in dateList names a plan date to delete for this salesman.
            api.Sender.planTimeList = dateList;
            api.ExecutePostAsync(action, true);
        }

        /// <summary>
        /// 重置业代下计划拜访详情列表
        /// </summary>
        /// <param name="visitPlan">计划拜访</param>
        /// <param name="currentPagination">当前页码信息</param>
        /// <param name="complateAction">完成后执行</param>
        public static void QuerySrVisitPlanDetail(ShowSrVisitPlan visitPlan, PaginationParam currentPagination, Action<bool, string, R98003findSrVisitPlan> complateAction)
        {
            W98003findSrVisitPlanApiClient api = new W98003findSrVisitPlanApiClient();
            // The same planTime is sent as both the lower and upper bound, which limits the query
            // to that one plan date. A null visitPlan or Info sends null bounds and a null srCode.
            api.Sender.geGreated = visitPlan?.Info?.planTime;
            api.Sender.leGreated = visitPlan?.Info?.planTime;
            api.Sender.srCode = visitPlan?.Info?.srCode;
            api.Sender.pageNo = currentPagination.PageNumber;
            api.Sender.pageSize = currentPagination.PageCount;
            api.ExecutePostAsync(result => complateAction?.Invoke(result.GotData(), result.subMessage, result.data), true);
        }

        /// <summary>
        /// 重置业代下拜访记录
        /// </summary>
        /// <param name="filter">筛选器</param>
        /// <param name="currentPagination">分页信息</param>
        /// <param name="complateAction">完成后执行</param>
        public static void QuerySrVisitLog(ShowSrFilterModel filter, PaginationParam currentPagination, Action<bool, string, R_List<R98008findSrVisitLogSummaryList>> complateAction)
        {
            W98008findSrVisitLogListApiClient api = new W98008findSrVisitLogListApiClient();
            // The filter's date range, mobile and name narrow the visit log, and Status.Key is
            // sent as the isComplete filter.
            api.Sender.dateStart = filter.VisitBeginDate;
            api.Sender.dateEnd = filter.VisitEndDate;
            api.Sender.srMobile = filter.Mobile;
            api.Sender.srName = filter.SrName;
            api.Sender.isComplete = filter.Status.Key;
            api.Sender.pageNo = currentPagination.PageNumber;
            api.Sender.pageSize = currentPagination.PageCount;
            api.ExecutePostAsync(result => complateAction?.Invoke(result.GotData(), result.subMessage, result.data), true);
        }

        /// <summary>
        /// 获取计划拜访下的任务明细列表
        /// </summary>
        /// <param name="srCode">业代编号</param>
        /// <param name="storeCode">门店编号</param>
        /// <param name="visitId">拜访日志编号</param>
        /// <param name="taskId">任务id</param>
        /// <param name="complateAction">完成后操作</param>
        public static void QueryVisitTask(string srCode, string storeCode, string visitId, string taskId, Action<bool, string, R98030getvisitTask> complateAction)
        {
            // All four identifiers are forwarded unchanged to pick the task detail for one visit
            // of one store.
            var api = new W98030getvisitTaskApiClient();
            api.Sender.srCode = srCode;
            api.Sender.storeCode = storeCode;
            api.Sender.taskId = taskId;
            api.Sender.visitId = visitId;
            api.ExecutePostAsync(result => complateAction?.Invoke(result.GotData(), result.subMessage, result.data), true);
        }

        #endregion

        #region 计划拜访

        /// <summary>
        /// 执行添加计划拜访门店
        /// </summary>
        /// <param name="planTime">计划拜访日期</param>
        /// <param name="srCode">计划拜访的业代编号</param>
        /// <param name="storeIds">计划拜访的门店id</param>
        /// <param name="complateAction">完成后执行</param>
        public static void SaveSrVisitPlan(string planTime, string srCode, string[] storeIds, Action<bool, string, object> complateAction)
        {
            W98004saveSrVisitPlanApiClient api = new W98004saveSrVisitPlanApiClient();
            api.Sender.planTime = planTime;
            // The storeIds argument is sent as storeCodes, so callers must pass store codes in
            // that array.
            api.Sender.storeCodes = storeIds;
            api.Sender.srCode = srCode;
            api.ExecutePostAsync(result => complateAction?.Invoke(result.GotData(), result.subMessage, result.data), true);
        }

        /// <summary>
        /// 删除计划拜访
        /// </summary>
        /// <param name="ids">计划拜访的门店详情id</param>
        /// <param name="complateAction">完成后执行</param>
        public static void DeleteSrVisitPlan(int[] ids, Action<bool, string, object> complateAction)
        {
            W98005removeSrVisitPlanApiClient api = new W98005removeSrVisitPlanApiClient();
            // Takes numeric detail ids, unlike the string arrays used by the other delete calls.
            api.Sender.ids = ids;
            api.ExecutePostAsync(result => complateAction?.Invoke(result.GotData(), result.subMessage, result.data), true);
        }

        #endregion

        #region 绑定操作

        /// <summary>
        /// 解除业代栏位绑定
        /// </summary>
        /// <param name="srIds">要解绑的栏位</param>
        /// <param name="complateAction">完成后执行</param>
        public static void SrUnBinding(string[] srIds, Action<bool, string, object> complateAction)
        {
            // Operation type 3 sends only the salesman code list; the store and source/target
            // fields are posted as null.
            OperateBind(3, null, null, srIds, null, complateAction);
        }

        /// <summary>
        /// 业代转栏
        /// </summary>
        /// <param name="srCode">栏位</param>
        /// <param name="newSrCode">要转入的栏位</param>
        /// <param name="complateAction">完成后执行</param>
        public static void SrSwitchBinding(string srCode, string newSrCode, Action<bool, string, object> complateAction)
        {
            // Operation type 2 moves from srCode to newSrCode, sent as fromSrCode and toSrCode,
            // with both lists null.
            OperateBind(2, srCode, newSrCode, null, null, complateAction);
        }

        /// <summary>
        /// 执行绑定操作
        /// </summary>
        /// <param name="opType">操作类型</param>
        /// <param name="srCode">原栏位</param>
        /// <param name="newSrCode">目标栏位</param>
        /// <param name="srIds">栏位列表</param>
        /// <param name="storeIds">门店id</param>
        /// <param name="complateAction">完成后执行</param>
        private static void OperateBind(int opType, string srCode, string newSrCode, string[] srIds, string[] storeIds, Action<bool, string, object> complateAction)
        {
            // Every binding change in this class uses this one request. The wrappers use
            // operateType 0 (bind stores to a salesman), 1 (cancel store binding), 2 (switch
            // salesman) and 3 (unbind salesmen). Any argument a wrapper passes as null is posted
            // as null.
            W98002dealerOperateBindStoresApiClient api = new W98002dealerOperateBindStoresApiClient();
            api.Sender.operateType = opType;
            api.Sender.fromSrCode = srCode;
            api.Sender.srCodeList = srIds;
            api.Sender.storeCodeList = storeIds;
            api.Sender.toSrCode = newSrCode;
            api.ExecutePostAsync(result => complateAction?.Invoke(result.GotData(), result.subMessage, result.data), true);
        }

        #endregion

        #region 业代拜访计划拷贝

        /// <summary>
        /// 执行业代拜访计划拷贝
        /// </summary>
        /// <param name="data">拷贝信息数据</param>
        /// <param name="complateAction">完成后执行</param>
        public static void SrCopyVisitPlan(ShowSrCopyVisitPlanModel data, Action<bool, string> complateAction)
        {
            // Sends the source range of plan dates and the target range they are copied to. Each
            // nullable date is converted with ToTodayString, and a missing date is sent as null.
            W98060reuseSrVisitPlanApiClient api = new W98060reuseSrVisitPlanApiClient();
            api.Sender.srCode = data.SrCode;

            //源业代计划拉访的起始时间
            api.Sender.geGreated = data.StartPlanDate?.ToTodayString();
            api.Sender.leGreated = data.StopPlanDate?.ToTodayString();

            //目标业代计划拉访的起始时间
            api.Sender.geReuseGreated = data.ReuseStartDate?.ToTodayString();
            api.Sender.leReuseGreated = data.ReuseStopDate?.ToTodayString();

            api.ExecutePostAsync(result =>
            {
                // The callback gets only the success flag and message, because this request
                // returns no payload the caller needs.
                var isSuccess = result.GotData();
                complateAction?.Invoke(isSuccess, result.subMessage);
            }, true);
        }
        #endregion

        #region 业代计划拜访上下移动

        /// <summary>
        /// 业代计划拜访上下移动
        /// </summary>
        /// <param name="srCode">业代编码</param>
        /// <param name="srPlanA">排序条件a</param>
        /// <param name="srPlanB">排序条件b</param>
        /// <param name="topOrBottom">上下：0：上，1：下</param>
        /// <param name="complateAction">完成操作</param>
        public static void SrExchangeVisitPlan(string srCode, SrVisitStore srPlanA, SrVisitStore srPlanB, string topOrBottom, Action<R_Rest_InfoResult<object>> complateAction)
        {
            // Sends the plan time, sort value and id of both entries together with the direction
            // so the server can swap their order.
            W98061exchangeSrVisitPlanSortApiClient api = new W98061exchangeSrVisitPlanSortApiClient();
            api.Sender.srCode = srCode;
            api.Sender.planTimeA = srPlanA?.planTime;
            api.Sender.planTimeB = srPlanB?.planTime;
            // A null srPlanA or srPlanB makes its planTime, sort and id fields null instead of
            // throwing, because of the ?. access.
            api.Sender.sortA = srPlanA?.sort;
            api.Sender.sortB = srPlanB?.sort;
            // With ?. the whole expression is skipped for a null plan, so the id is sent as null,
            // not as a converted default value.
            api.Sender.idA = srPlanA?.id.ToString();
            api.Sender.idB = srPlanB?.id.ToString();
            api.Sender.whetherTop = topOrBottom;
            // As with SrDeleteVisitPlan, the raw response goes straight to the caller's callback.
            api.ExecutePostAsync(complateAction, true);
        }

        #endregion
    }
}

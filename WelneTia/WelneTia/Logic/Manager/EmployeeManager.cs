/*
 * Wraps the employee and SR endpoints in static methods. Each method builds a fresh API client,
 * copies the caller's arguments into its Conditions or Sender object, and runs it. The first
 * employee calls use ExecuteAsync and split the outcome: successAction gets the returned JData, or
 * onFailed gets the server message. The SR calls use ExecutePostAsync and hand the callback a
 * success flag, subMessage and data together, or pass the whole result through.
 * QueryDeliverManList alone waits for its request and returns the list. The shared values read are
 * BaseManager's current store name and dealer telephone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelneTia.Logic.ApiClient;
using WelneTia.Model.Contract;
using QuavoTor;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.Manager
{
    /// <summary>
    /// Holds no fields; every method creates its own client, so nothing from one request is kept
    /// for the next.
    /// </summary>
    public static class EmployeeManager
    {
        /// <summary>
        /// 创建员工
        /// </summary>
        /// <param name="nickName"></param>
        /// <param name="mobile"></param>
        /// <param name="custTitle"></param>
        /// <param name="custStatus"></param>
        /// <param name="password"></param>
        /// <param name="canEditPrice"></param>
        /// <param name="canEditQuantity"></param>
        /// <param name="successAction"></param>
        /// <param name="onFailed"></param>
        public static void NewEmployee(string nickName, string mobile, string custTitle, string custStatus, string password,
            bool canEditPrice, bool canEditQuantity,
            Action<R963NewEmployee> successAction, Action<string> onFailed)
        {
            var agent = new W963NewEmployeeApiClient();
            agent.Conditions = new Conditions963();
            // custStatus goes through int.Parse with no guard. A null value throws
            // ArgumentNullException, and empty or non-numeric text throws FormatException, before
            // any request is sent; QueryEmployeeList instead skips the field when empty.
            agent.Conditions.custStatus = int.Parse(custStatus);
            agent.Conditions.custTitle = custTitle;
            agent.Conditions.mobile = mobile;
            agent.Conditions.nickName = nickName;
            // An empty password is sent as null rather than as an empty string.
            agent.Conditions.password = string.IsNullOrEmpty(password) ? null : password;
            // The flags travel as strings: true becomes "1" and false "0", so canEditPrice=true
            // with canEditQuantity=false gives "1" and "0".
            agent.Conditions.canEditPrice = canEditPrice ? "1" : "0";
            agent.Conditions.canEditQuantity = canEditQuantity ? "1" : "0";
            agent.ExecuteAsync(result =>
            {
                // GotData picks the branch: on success the typed JData payload goes to
                // successAction, otherwise result.Msg goes to onFailed. A null callback is simply
                // skipped.
                if (result.GotData())
                {
                    successAction?.Invoke(result.JData);
                }
                else
                {
                    onFailed?.Invoke(result.Msg);
                }
            });
        }


        /// <summary>
        /// 查询员工列表
        /// </summary>
        /// <param name="nickName"></param>
        /// <param name="mobile"></param>
        /// <param name="custTitle"></param>
        /// <param name="custStatus"></param>
        /// <param name="successAction"></param>
        /// <param name="onFailed"></param>
        public static void QueryEmployeeList(string nickName, string mobile, string custTitle, string custStatus,
            Action<R961QueryEmployeeList> successAction, Action<string> onFailed)
        {
            var agent = new W961EmployeeListApiClient();
            agent.Conditions = new Conditions961();
            // Here an empty custStatus leaves the field at its default instead of being parsed,
            // and empty text inputs are sent as null.
            if (!string.IsNullOrEmpty(custStatus)) agent.Conditions.custStatus = int.Parse(custStatus);
            agent.Conditions.custTitle = string.IsNullOrEmpty(custTitle) ? null : custTitle;
            agent.Conditions.mobile = string.IsNullOrEmpty(mobile) ? null : mobile;
            agent.Conditions.nickName = string.IsNullOrEmpty(nickName) ? null : nickName;
            // Only the page size is set; this method assigns no page number.
            agent.Conditions.pageSize = Consts.MaxPageSize_ListQuery; //项目要求一次查询全部
            agent.ExecuteAsync(result =>
            {
                if (result.GotData())
                {
                    successAction?.Invoke(result.JData);
                }
                else
                {
                    onFailed?.Invoke(result.Msg);
                }
            });
        }
        /// <summary>
        /// 查询配送人列表
        /// </summary>
        public static List<Employee> QueryDeliverManList()
        {
            // Unlike the other methods this one returns its result directly: Execute yields the
            // response before the method continues. No Conditions object is set; only
            // IsEffectiveCod is assigned.
            var agent = new W961EmployeeListApiClient();
            agent.IsEffectiveCod = "1";
            var employeeResult = agent.Execute().JData;
            // A missing payload returns null, not an empty list, so callers must check for null.
            if (employeeResult == null) return null;

            // Keeps employees whose custTitle is one of the four listed titles and whose
            // custStatus is the string "1". A listed title with custStatus "0" is dropped, and a
            // null list yields null through ?..
            return employeeResult.list?.Where(p => new string[] { "送货司机", "车销司机", "配送商" ,"承包司机"}.Contains(p.custTitle) && p.custStatus == "1").ToList();
        }
        /// <summary>
        /// 重置员工密码
        /// </summary>
        /// <param name="custEmpId"></param>
        /// <param name="successAction"></param>
        /// <param name="onFailed"></param>
        /// <returns></returns>
        public static void ResetEmployeePwd(int custEmpId,
            Action<R965ResetEmployeePwd> successAction, Action<string> onFailed)
        {
            var agent = new W965ResetEmployeePwdApiClient();
            agent.Conditions = new Conditions965();
            // Only the employee id is sent; this call supplies no new password.
            agent.Conditions.custEmpId = custEmpId;
            agent.ExecuteAsync(result =>
            {
                if (result.GotData())
                {
                    successAction?.Invoke(result.JData);
                }
                else
                {
                    onFailed?.Invoke(result.Msg);
                }
            });
        }


        /// <summary>
        /// 修改员工信息
        /// </summary>
        /// <param name="custEmpId"></param>
        /// <param name="nickName"></param>
        /// <param name="mobile"></param>
        /// <param name="custTitle"></param>
        /// <param name="custStatus"></param>
        /// <param name="canEditPrice"></param>
        /// <param name="canEditQuantity"></param>
        /// <param name="successAction"></param>
        /// <param name="onFailed"></param>
        public static void SubmitEmployeeChanges(int custEmpId, string nickName, string mobile, string custTitle, string custStatus,
            string canEditPrice, string canEditQuantity,
            Action<R964UpdataEmployee> successAction, Action<string> onFailed)
        {
            var agent = new W964UpdataEmployeeApiClient();
            agent.Conditions = new Conditions964();
            agent.Conditions.custEmpId = custEmpId;
            // Same unguarded int.Parse as NewEmployee, so custStatus must be numeric text.
            agent.Conditions.custStatus = int.Parse(custStatus);
            agent.Conditions.custTitle = custTitle;
            agent.Conditions.mobile = mobile;
            agent.Conditions.nickName = nickName;
            // Unlike NewEmployee, the permission flags are forwarded as received, so callers pass
            // the string form themselves (NewEmployee sends "1" or "0").
            agent.Conditions.canEditPrice = canEditPrice;
            agent.Conditions.canEditQuantity = canEditQuantity;
            agent.ExecuteAsync(result =>
            {
                if (result.GotData())
                {
                    successAction?.Invoke(result.JData);
                }
                else
                {
                    onFailed?.Invoke(result.Msg);
                }
            });
        }
        /// <summary>
        /// 查询SR列表
        /// </summary>
        public static void QuerySrList(string nickName, string mobile, string canModifyPrice, string canModifyQty,
            Action<bool, string, R11801Sr[]> successAction)
        {
            var agent = new W11801SrListApiClient();
            // Empty mobile and name become null; the two permission strings are forwarded
            // unchanged, empty or not.
            agent.Sender.Mobile = string.IsNullOrEmpty(mobile) ? null : mobile;
            agent.Sender.BusName = string.IsNullOrEmpty(nickName) ? null : nickName;
            agent.Sender.CanEditPrice = canModifyPrice;
            agent.Sender.CanEditQuantity = canModifyQty;
            agent.ExecutePostAsync(result =>
            {
                // The callback runs whether or not the request succeeded. The first argument is
                // GotData, the second the server's subMessage and the third the data, so the
                // caller checks the flag before using the array.
                successAction?.Invoke(result.GotData(), result.subMessage, result.data);
            });
        }

        /// <summary>
        /// 调整SR角色
        /// </summary>
        public static void ModifySrRole(string srId, string canModifyPrice, string canModifyQty,
            Action<bool, string, object> successAction)
        {
            var agent = new W11802ModifySrApiClient();
            // The SR id is a string here, while the reward methods take an int.
            agent.Sender.BusCustomerId = srId;
            agent.Sender.CanEditPrice = canModifyPrice;
            agent.Sender.CanEditQuantity = canModifyQty;
            agent.ExecutePostAsync(result =>
            {
                successAction?.Invoke(result.GotData(), result.subMessage, result.data);
            });
        }

        /// <summary>
        /// 查询SR奖励目标
        /// </summary>
        public static void QuerySrRewardGoalList(string month, int srCustomerId,
            Action<bool, string, R_List<R11711SrRewardGoal>> successAction)
        {
            var agent = new W11711SrRewardGoalListApiClient();
            agent.Sender.Month = month;
            agent.Sender.PageNo = 1;
            // A fixed first page of up to 1000 entries is requested; this method never asks for a
            // later page.
            agent.Sender.PageSize = 1000;
            agent.Sender.SrCustomerId = srCustomerId;
            // The same SR customer id is sent in both SrCustomerId and Id.
            agent.Sender.Id = srCustomerId;

            agent.ExecutePostAsync(result =>
            {
                successAction?.Invoke(result.GotData(), result.subMessage, result.data);
            });
        }
        /// <summary>
        /// 查询SR奖励列表
        /// </summary>
        public static void QuerySrRewardList(string month, int srCustomerId,
            Action<bool, string, R_List<R11713SrReward>> successAction)
        {
            var agent = new W11713SrRewardListApiClient();
            agent.Sender.Month = month;
            agent.Sender.PageNo = 1;
            // Same fixed paging and duplicated id as QuerySrRewardGoalList.
            agent.Sender.PageSize = 1000;
            agent.Sender.SrCustomerId = srCustomerId;
            agent.Sender.Id = srCustomerId;

            agent.ExecutePostAsync(result =>
            {
                successAction?.Invoke(result.GotData(), result.subMessage, result.data);
            });
        }
        /// <summary>
        /// 修改SR奖励目标
        /// </summary>
        public static void ModifySrRewardGoal(int srId, string remark, string reward,
            Action<bool, string, string> successAction)
        {
            var agent = new W11710ModifySrRewardGoalApiClient();
            agent.Sender.Remark = remark;
            agent.Sender.Reward = reward;
            agent.Sender.SrCustomerId = srId;
            // The creator name is read from BaseManager when the request is built, so it reflects
            // the value current at that moment.
            agent.Sender.CreateBy = BaseManager.CurrentUserStoreName;
            agent.ExecutePostAsync(result =>
            {
                successAction?.Invoke(result.GotData(), result.subMessage, result.data);
            });
        }
        /// <summary>
        /// 修改SR奖励
        /// </summary>
        public static void ModifySrReward(int srId, string remark, string reward,
            Action<bool, string, string> successAction)
        {
            var agent = new W11712ModifySrRewardApiClient();
            agent.Sender.Remark = remark;
            agent.Sender.Reward = reward;
            agent.Sender.SrCustomerId = srId;
            // Built like ModifySrRewardGoal, but with the W11712 client.
            agent.Sender.CreateBy = BaseManager.CurrentUserStoreName;
            agent.ExecutePostAsync(result =>
            {
                successAction?.Invoke(result.GotData(), result.subMessage, result.data);
            });
        }


        /// <summary>
        /// 查询SR绩效统计
        /// </summary>
        public static void QuerySrPerformanceStatistics(string month, int srCustomerId, string orderSource,
            QuavoTor.Service.Pagination.PaginationParam currentPagination,
            Action<R_Rest_InfoResult<R98052PerformanceStatistics>> complateAction)
        {

            var agent = new W98052SrPerformanceStatisticsApiClient();
            agent.Sender.Month = month;
            // Paging comes from the caller: PageNumber becomes PageNo and PageCount becomes
            // PageSize. A null currentPagination throws NullReferenceException here.
            agent.Sender.PageNo = currentPagination.PageNumber;
            agent.Sender.PageSize = currentPagination.PageCount;
            agent.Sender.SrCustomerId = srCustomerId;
            agent.Sender.OrderSource = orderSource;
            // The raw result is forwarded without a GotData check, so complateAction must inspect
            // success itself.
            agent.ExecutePostAsync(result => complateAction?.Invoke(result));
        }

        /// <summary>
        /// 提交SR分享收益设置
        /// </summary>
        public static void SubmitSrShardProfit(int srId, string srMobile, string srName, string shareType,
            string sharePercent, Action<R_Rest_InfoResult<string>> complateAction)
        {
            var agent = new W13001ModifySrShardProfitApiClient();
            agent.Sender.sharePercent = sharePercent;
            agent.Sender.shareType = shareType;
            agent.Sender.srMobile = srMobile;
            agent.Sender.srCustomerId = srId;
            agent.Sender.srName = srName;
            // Dealer name and mobile come from BaseManager's current values, not from parameters.
            agent.Sender.dealerName = BaseManager.CurrentUserStoreName;
            agent.Sender.dealerMobile = BaseManager.DealerTelephone;
            agent.ExecutePostAsync(result => complateAction?.Invoke(result));
        }

        //SDO修改白名单
        public static void ModifyWhiteList(WhiteListModifyInfo[] whitelists, Action<R_Rest_InfoResult<object>> action)
        {
            var agent = new W11237addOrModifyPreOrderWhiteListApiClient();
            // The array is assigned as given, and the action receives the whole result with no
            // success check.
            agent.Sender.preOrderWhiteListModifyInfos = whitelists;
            agent.ExecutePostAsync(action);
        }

    }

}

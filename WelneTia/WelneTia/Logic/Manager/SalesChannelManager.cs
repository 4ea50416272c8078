/*
 * Static helpers for sales-channel requests: channel create, rename and delete; the channel+brand
 * list; and platform, agent, distributor and statistics queries for the client side. The older
 * channel calls set properties on the client, run ExecuteAsync and report res.Msg. The client-side
 * calls fill client.Sender, run ExecutePostAsync and report res.subMessage. The only shared state
 * written is BaseManager.ChannelList, set by GetChannelBrands for the "saler" store type.
 * NewAddChannel also has a Task-based form that runs the request synchronously on a task.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WelneTia.Logic.ApiClient;
using WelneTia.Model.Bindable;
using WelneTia.Model.Bindable.Filter;
using WelneTia.Model.Contract;
using QuavoTor.Common.Logging;
using QuavoTor.Global.Extension;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;
using QuavoTor.Service.Pagination;

namespace WelneTia.Logic.Manager
{
    public static class SalesChannelManager
    {
        #region 品牌商区-渠道设置
        #region 渠道

        /// <summary>
        /// 提交删除渠道
        /// </summary>
        /// <param name="selected"></param>
        /// <param name="resultAction"></param>
        public static void DeleteChannels(List<ShowChannelModel> selected, Action<bool, string> resultAction)
        {
            // pricetypeIds are comma-joined in selection order: 3 and 7 give "3,7". An empty
            // selection sends an empty string.
            var client = new W922ChannelDeleteApiClient
            {
                Ids = string.Join(",", selected.Select(s => s.Info.pricetypeId))
            };
            client.ExecuteAsync(res =>
            {
                resultAction.Invoke(res.GotData(), res.Msg);
            }, isIncludeContract: true);
        }
        #endregion

        #region 渠道+品牌
            /// <summary>
            /// 渠道+品牌
            /// </summary>
            /// <param name="resultAction"></param>
            public static void GetChannelBrands(Action<List<Channel>> resultAction, string storeType = "saler", string dstCustomerId = null, string dstDealerId = null)
        {
            // The dst ids are passed through as given, null by default, and narrow the query to
            // another customer or dealer.
            var client = new W938ChannelBrandApiClient
            {
                StoreType = storeType,
                DstCustomerId = dstCustomerId,
                DstDealerId =  dstDealerId
            };
            client.ExecuteAsync(res =>
            {
                if (res.GotData())
                {
                    // Only the "saler" store type refreshes the shared BaseManager.ChannelList;
                    // other store types just return their list to the caller.
                    if (storeType == "saler")
                    {
                        BaseManager.ChannelList = res.JData.list?.ToList();
                    }

                    // Callers get a copy of the list, or null when the server sent no list.
                    resultAction?.Invoke(res.JData.list?.ToList());
                }
                else
                {
                     // On failure the error is only logged and resultAction is never called, so a
                     // caller waiting on the callback gets nothing back.
                     Logger.Log(LogType.Error,"未能获取渠道+品牌列表");
                }
            }, isIncludeContract: true);
        }
        #endregion
        #endregion
        
        #region 渠道管理
        #region 品牌商区-渠道
        /// <summary>
        /// 新增渠道
        /// </summary>
        /// <param name="channelName"></param>
        /// <param name="resultAction"></param>
        public static void NewAddChannel(string channelName, Action<bool, string> resultAction)
        {
            // The server's Msg is passed on with the success flag.
            var client = new W923ChannelNewAddApiClient
            {
                ChannelName = channelName
            };
            client.ExecuteAsync(res =>
            {
                resultAction.Invoke(res.GotData(), res.Msg);
            }, isIncludeContract: true);
        }

        /// <summary>
        /// Runs the blocking Execute inside Task.Factory.StartNew and keeps only GotData(); any
        /// message from the server is dropped.
        /// </summary>
        public static Task<bool> NewAddChannel(string channelName)
        {
            return Task.Factory.StartNew(() =>
            {
                var res= new W923ChannelNewAddApiClient
                {
                    ChannelName = channelName
                }.Execute();
                return res.GotData();
            });
        }

        /// <summary>
        /// 提交渠道信息变更
        /// </summary>
        /// <param name="modify"></param>
        /// <param name="resultAction"></param>
        public static void SubmitChannelChanges(ChannelModify modify, Action<bool, string> resultAction)
        {
            // The whole ChannelModify object is sent as the change set.
            var client = new W924ChannelModifyApiClient
            {
                ChannelChanged = modify
            };
            client.ExecuteAsync(res =>
            {
                resultAction.Invoke(res.GotData(), res.Msg);
            }, isIncludeContract: true);
        }
        #endregion
        #endregion

        #region 客户端渠道管理
        /// <summary>
        /// 获取平台或代理商渠道列表(平台或代理商)
        /// </summary>
        /// <param name="resultAction"></param>
        public static void GetDstOrCodChannelList(string userRole, Action<bool,R_List<Channel>,string> resultAction)
        {
            // userRole chooses whether platform or agent channels are listed.
            var client = new W1125findPaltformDistributorPriceTypePageForPcApiClient();
            client.Sender.userRole = userRole;
            client.ExecutePostAsync(res =>
            {
                resultAction.Invoke(res.GotData(), res.data, res.subMessage);
            }, isIncludeContract: true);
        }

        /// <summary>
        /// 获取经销商列表
        /// </summary>
        /// <param name="resultAction"></param>
        public static void GetDistributorList(Action<bool,R_List<DistributorInfo>,string> resultAction)
        {
            var client = new W1124getBradanexDistributorPricetypePageForPcApiClient();
            // Role "dst" selects distributors; GetVctList uses this same client with role "vtc".
            client.Sender.userRole = "dst";
            client.ExecutePostAsync(res =>
            {
                resultAction?.Invoke(res.GotData(),res.data,res.subMessage);
            }, isIncludeContract: true);
        }
        /// <summary>
        /// 更新经销商渠道
        /// </summary>
        /// <param name="driver"></param>
        /// <param name="dst"></param>
        /// <param name="resultAction"></param>
        public static void UpdateDistributorPriceType(R13004ContractDriverInfo driver,DistributorInfo dst,Action<bool,Object,string> resultAction)
        {
            var client = new W1129updateDealerDstPricetypeForPcApiClient();
            // driver wins when both are given; dst is used only when driver is null.
            if (driver != null)
            {
                client.Sender.priceTypeId = driver.pricetypeId;
                client.Sender.storeId = driver.storeId;
            }
            else if(dst != null)
            {
                client.Sender.priceTypeId = dst.pricetypeId;
                client.Sender.storeId = dst.storeId;
            }
            else
            {
                // With both null no request is sent and resultAction is never called.
                return;
            }
            client.ExecutePostAsync(res =>
            {
                resultAction.Invoke(res.GotData(),res.data,res.subMessage);
            }, isIncludeContract: true);
        }
        /// <summary>
        /// 新建平台或经销商渠道
        /// </summary>
        /// <param name="userRole"></param>
        /// <param name="dstChannelName"></param>
        /// <param name="resultAction"></param>
        public static void NewAddDstChannel(string userRole,string dstChannelName,Action<bool,string> resultAction)
        {
            var client = new W1126addPriceTypeForPcApiClient();
            // userRole decides whether the new channel belongs to the platform or to a
            // distributor.
            client.Sender.priceTypeName = dstChannelName;
            client.Sender.userRole = userRole;
            client.ExecutePostAsync(res =>
            {
                resultAction.Invoke(res.GotData(),res.subMessage);
            }, isIncludeContract: true);
        }
        /// <summary>
        /// 提交平台或经销商渠道变更
        /// </summary>
        /// <param name="userRole"></param>
        /// <param name="modify"></param>
        /// <param name="resultAction"></param>
        public static void SubmitDstChannelChanges(string userRole,ChannelModify modify, Action<bool, string> resultAction)
        {
            var client = new W1128updatePriceTypeForPcApiClient();
            // The ChannelModify id becomes priceTypeId and pricetypeName becomes the new name.
            client.Sender.priceTypeId = modify.id;
            client.Sender.priceTypeName = modify.pricetypeName;
            client.Sender.userRole = userRole;
            client.ExecutePostAsync(res =>
            {
                resultAction.Invoke(res.GotData(), res.subMessage);
            }, isIncludeContract: true);
        }
        /// <summary>
        /// 提交平台或经销商渠道删除
        /// </summary>
        /// <param name="userRole"></param>
        /// <param name="selected"></param>
        /// <param name="resultAction"></param>
        public static void DeleteDstChannels(string userRole,List<ShowChannelModel> selected, Action<bool, string> resultAction)
        {
            var client = new W1127delPriceTypeForPcApiClient();
            // Several channels are deleted in one request as a comma-joined id list, like
            // DeleteChannels.
            client.Sender.priceTypeId = string.Join(",", selected.Select(s => s.Info.pricetypeId));
            client.Sender.userRole = userRole;
            client.ExecutePostAsync(res =>
            {
                resultAction.Invoke(res.GotData(), res.subMessage);
            }, isIncludeContract: true);
        }
        /// <summary>
        /// 获取代卖商列表
        /// </summary>
        /// <param name="resultAction"></param>
        public static void GetContractDriverList(Action<bool, R_List<R13004ContractDriverInfo>, string> resultAction)
        {
            var client = new W13004findCodDriverListPageForPcApiClient();
            // Role "cod" selects the contract-driver list, which is what
            // UpdateDistributorPriceType takes as its driver.
            client.Sender.userRole = "cod";
            client.ExecutePostAsync(res =>
            {
                resultAction.Invoke(res.GotData(), res.data, res.subMessage);
            }, isIncludeContract: true);
        }
        /// <summary>
        /// 获取微淘初列表
        /// </summary>
        /// <param name="resultAction"></param>
        public static void GetVctList(Action<bool, R_List<DistributorInfo>, string> resultAction)
        {
            var client = new W1124getBradanexDistributorPricetypePageForPcApiClient();
            // Same request as GetDistributorList, told apart only by role "vtc".
            client.Sender.userRole = "vtc";
            client.ExecutePostAsync(res =>
            {
                resultAction?.Invoke(res.GotData(), res.data, res.subMessage);
            }, isIncludeContract: true);
        }

        /// <summary>
        /// 查询总部品牌销售统计-客户端
        /// </summary>
        /// <param name="pagination"></param>
        /// <param name="filter"></param>
        /// <param name="resultAction"></param>
        public static void GetDstBrandStatistics(PaginationParam pagination, ShowDstStatisticsFilterModel filter,Action<bool,R_List<R7401findBrandSaleStatistic>,string> resultAction)
        {
            var client = new W7401findBrandSaleStatisticApiClient();
            client.Sender.brandName = filter.BrandName;
            // Unset dates are sent as null so the range stays open; set dates are formatted with
            // ToTodayString.
            client.Sender.startTime = !filter.ShowBeginDate.HasValue ? null : filter.ShowBeginDate.Value.ToTodayString();
            client.Sender.endTime = !filter.ShowEndDate.HasValue ? null : filter.ShowEndDate.Value.ToTodayString();
            // The sales-amount bounds are copied as they are, and either one may be left empty.
            client.Sender.totalAmountStart = filter.SaleTotalAmountStart;
            client.Sender.totalAmountEnd = filter.SaleTotalAmountEnd;
            client.Sender.storeId = filter.StoreId;
            client.Sender.pageNo = pagination.PageNumber;
            client.Sender.pageSize = pagination.PageCount;
            client.ExecutePostAsync(res =>
            {
                resultAction?.Invoke(res.GotData(),res.data,res.subMessage);
            }, isIncludeContract: true);
        }
        /// <summary>
    /// 查询总部单独渠道信息-客户端
    /// </summary>
    /// <param name="resultAction"></param>
    public static void GetDstChannelStatistics(PaginationParam pagination, ShowDstStatisticsFilterModel filter, Action<bool, R_List<R7402findSinglePriceType>, string> resultAction)
    {
        // Unlike the brand and product statistics, this query sends no date range. It filters by
        // product name and by the selected channel.
        var client = new W7402findSinglePriceTypeApiClient();
        client.Sender.brandName = filter.BrandName;
        client.Sender.productName = filter.ProdName;
        // With no channel selected, priceType is sent as null.
        client.Sender.priceType = filter.SelectedChannel?.pricetypeId;
        client.Sender.storeId = filter.StoreId;
        client.Sender.pageNo = pagination.PageNumber;
        client.Sender.pageSize = pagination.PageCount;
        client.ExecutePostAsync(res =>
        {
            resultAction?.Invoke(res.GotData(), res.data, res.subMessage);
        }, isIncludeContract: true);
    }
    /// <summary>
        /// 查询总部渠道单个商品销量统计
        /// </summary>
        /// <param name="resultAction"></param>
        public static void GetDstProdStatistics(PaginationParam pagination, ShowDstStatisticsFilterModel filter, Action<bool, R7403findSingleSaleStatistic, string> resultAction)
        {
            // Returns one R7403findSingleSaleStatistic instead of an R_List, while still sending
            // paging fields.
            var client = new W7403findSingleSaleStatisticApiClient();
            client.Sender.brandName = filter.BrandName;
            client.Sender.productName = filter.ProdName;
            // Dates are handled the same way as in GetDstBrandStatistics: null when unset,
            // otherwise formatted with ToTodayString.
            client.Sender.startTime = !filter.ShowBeginDate.HasValue ? null : filter.ShowBeginDate.Value.ToTodayString();
            client.Sender.endTime = !filter.ShowEndDate.HasValue ? null : filter.ShowEndDate.Value.ToTodayString();
            client.Sender.storeId = filter.StoreId;
            client.Sender.pageNo = pagination.PageNumber;
            client.Sender.pageSize = pagination.PageCount;
            client.ExecutePostAsync(res =>
            {
                resultAction?.Invoke(res.GotData(), res.data, res.subMessage);
            }, isIncludeContract: true);
        }
        #endregion  
    }
}

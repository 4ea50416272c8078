/*
 * Static helpers that turn UI inputs into coupon, seckill, repertory-coupon and promotion-activity
 * requests, start each one asynchronously, and report the outcome through callbacks. Each method
 * creates a new API client, fills its Conditions or Sender fields, and calls ExecuteAsync or
 * ExecutePostAsync. The callback receives GotData() as the success flag, plus a message and the
 * payload. Clients filled through Conditions report Msg and JData, while those filled through
 * Sender report subMessage and data. Only BaseManager's current-user values are shared, read as
 * operator fields, and results arrive by callback, so callers cannot assume two requests finish in
 * any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelneTia.Logic.ApiClient;
using WelneTia.Model.Bindable;
using WelneTia.Model.Contract;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;
using QuavoTor.Service.Pagination;
using QuavoTor.Global.Extension;

namespace WelneTia.Logic.Manager
{
    public class CouponManager
    {
        /// <summary>
        /// Sends the whole sendData object as the request conditions, with no mapping. The callback
        /// gets the success flag, the message and the raw JData.
        /// </summary>
        public static void CreateCoupon(Conditions973 sendData, Action<bool, string, object> successAction)
        {
            var client = new W973NewCouponApiClient() { Conditions = sendData };
            client.ExecuteAsync(result =>
            {
                successAction?.Invoke(result.GotData(), result.Msg, result.JData);
            });
        }

        /// <summary>
        /// Unlike most methods here, this one splits the outcome into two callbacks. successAction
        /// gets JData only when GotData() is true; otherwise onFailed gets the message.
        /// </summary>
        public static void GetCoupons(int pageNo, int pageSize, string couponType, string couponName, Action<R974GetCoupons> successAction, Action<string> onFailed)
        {
            var client = new W974GetCouponsApiClient();
            client.Conditions.pageNo = pageNo;
            client.Conditions.pageSize = pageSize;
            // Empty or null text is turned into null, so "" and null reach the request the same
            // way, as an unset filter.
            client.Conditions.couponName = string.IsNullOrEmpty(couponName) ? null : couponName;
            client.Conditions.type = string.IsNullOrEmpty(couponType)?null: couponType;
            client.ExecuteAsync(result =>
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
        /// Dates, store ids and price-type ids that are empty become null, but couponId and
        /// issueNum are passed as given.
        /// </summary>
        public static void IssuingCoupon(string couponId, string pricetypeIds, string storeIds, string issueNum, string startDate, string endDate, Action<bool, string, object> successAction)
        {
            var client = new W975IssuingCouponApiClient();
            client.Conditions.couponId = couponId;
            client.Conditions.endDate = string.IsNullOrEmpty(endDate) ? null : endDate;
            client.Conditions.startDate = string.IsNullOrEmpty(startDate) ? null : startDate;
            client.Conditions.storeIds = !string.IsNullOrEmpty(storeIds) ? storeIds : null;
            client.Conditions.pricetypeIds = string.IsNullOrEmpty(pricetypeIds) ? null : pricetypeIds;
            // The same fixed text is sent as notifyMsg on every call, whatever the caller passes.
            client.Conditions.notifyMsg = "修改为空";
            client.Conditions.issueNum = issueNum;
            client.ExecuteAsync(result =>
            {
                successAction?.Invoke(result.GotData(), result.Msg, result.JData);
            });
        }

        /// <summary>
        /// Paging comes from currentPagination, where PageNumber maps to pageNo and PageCount maps
        /// to pageSize. When filterData is null only paging is set, so the query has no other
        /// filters.
        /// </summary>
        public static void QueryIssuingCoupon(ShowCouponFilterModel filterData, PaginationParam currentPagination, Action<bool, string, R976QueryIssuingCoupon> successAction)
        {
            var client = new W976QueryIssuingCoupon();
            client.Conditions.pageNo = currentPagination.PageNumber;
            client.Conditions.pageSize = currentPagination.PageCount;

            if (filterData != null)
            {
                // CouponType and CouponStatus must not be null, because their Key is read
                // directly. An empty Key becomes null, the same way as the other text filters.
                client.Conditions.couponType = string.IsNullOrEmpty(filterData.CouponType.Key) ? null : filterData.CouponType.Key;
                client.Conditions.title = string.IsNullOrEmpty(filterData.CouponName) ? null : filterData.CouponName;
                client.Conditions.mobile = string.IsNullOrEmpty(filterData.StoreMobile) ? null : filterData.StoreMobile;
                client.Conditions.status = string.IsNullOrEmpty(filterData.CouponStatus.Key) ? null : filterData.CouponStatus.Key;
                client.Conditions.createBegin= string.IsNullOrEmpty(filterData.IssuingTimeBeginString) ? null : filterData.IssuingTimeBeginString;
                client.Conditions.createEnd= string.IsNullOrEmpty(filterData.IssuingTimeEndString) ? null : filterData.IssuingTimeEndString;
                client.Conditions.couponUseTimeBegin = string.IsNullOrEmpty(filterData.CouponUseTimeBeginString) ? null : filterData.CouponUseTimeBeginString;
                client.Conditions.couponUseTimeEnd = string.IsNullOrEmpty(filterData.CouponUseTimeEndString) ? null : filterData.CouponUseTimeEndString;
                // issueType is copied as-is, without the empty-to-null step used for the string
                // filters.
                client.Conditions.issueType = filterData.IssueType;
            }
            client.ExecuteAsync(result =>
             {
                 successAction?.Invoke(result.GotData(), result.Msg, result.JData);
             });
        }

        /// <summary>
        /// Unlike QueryIssuingCoupon there is no null check here, so filterData and its CouponType
        /// must be non-null. Only the name, type and paging are sent.
        /// </summary>
        public static void GetCouponsOverview(ShowCouponFilterModel filterData, PaginationParam currentPagination, Action<bool, string, R977GetCouponOverview> successAction)
        {
            var client = new W977GetCouponOverviewApiClient();
            client.Conditions.title = string.IsNullOrEmpty(filterData.CouponName) ? null : filterData.CouponName;
            client.Conditions.couponType = string.IsNullOrEmpty(filterData.CouponType.Key) ? null : filterData.CouponType.Key;
            client.Conditions.pageNo = currentPagination.PageNumber;
            client.Conditions.pageSize = currentPagination.PageCount;
            client.ExecuteAsync(result =>
            {
                successAction?.Invoke(result.GotData(), result.Msg, result.JData);
            });
        }

        /// <summary>
        /// Empty ids become null before sending. As in GetCoupons, success and failure go to
        /// separate callbacks.
        /// </summary>
        public static void InvalidateCoupon(string couponId, string giftId, Action<object> successAction, Action<string> onFailed)
        {
            var client = new W978InvalidateCouponApiClient();
            client.Conditions.couponId = string.IsNullOrEmpty(couponId) ? null : couponId;
            client.Conditions.giftId = string.IsNullOrEmpty(giftId) ? null : giftId;
            client.ExecuteAsync(result =>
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
        /// Takes no filter input. The client is sent as constructed, and the detail result comes
        /// back through the callback.
        /// </summary>
        public static void GetCouponsAndDetail(Action<bool, string, R1101QueryCouponsDetail> successAction)
        {
            var client = new W1101QueryCouponsDetailApiClient();
            client.ExecuteAsync(result =>
            {
                successAction?.Invoke(result.GotData(), result.Msg, result.JData);
            });
        }

        public static void CreateCouponRedPackage(string couponId, int amount, string startTime,
            string endTime, string teamId, Action<bool, string, R1103CreateRedPackage> resultAction)
        {
            // Amount is sent as its decimal text, so 50 becomes "50". The times and team id are
            // passed unchanged.
            var client = new W1103CreateRedPackageApiClient()
            {
                CouponId = couponId,
                Amount = amount.ToString(),
                StartTime = startTime,
                EndTime = endTime,
                TeamId = teamId
            };
            client.ExecuteAsync(result =>
            {
                resultAction?.Invoke(result.GotData(), result.Msg, result.JData);
            });
        }
        /// <summary>
        /// Asks for the pick-up records of one red package by its id and returns them as
        /// R1105GetCouponPickRecord.
        /// </summary>
        public static void GetCollectCouponsDetail(string redPackageId,Action<bool,string, R1105GetCouponPickRecord> resultAction)
        {
            var client = new W1105GetCouponPickRecordApiClient() {RedPackageId = redPackageId };
            client.ExecuteAsync(result =>
            {
                resultAction?.Invoke(result.GotData(),result.Msg,result.JData);
            });
        }

        /// <summary>
        /// opType is sent through its ToString(), which gives the enum member name. The optional
        /// autoGrant values fill in the schedule and limits. When autoGrant is null, only opType,
        /// couponId and id are set.
        /// </summary>
        public static void AutoGrantCouponForNewStore(OpType opType,string automateConfigId, string couponId, ShowAutoGrantCouponModel autoGrant, Action<bool, string, R993NewStoreCoupon> resultAction)
        {
            var client = new W993NewStoreCouponApiClient();
            client.Sender.opType= opType.ToString();
            client.Sender.couponId= couponId;
            client.Sender.id = automateConfigId;

            if (autoGrant !=null)
            {
                // A null BeginDate or EndDate leaves that field null; otherwise it is sent as the
                // date only, with no time part.
                client.Sender.beginDate = autoGrant.BeginDate?.ToString("yyyy-MM-dd");
                client.Sender.endDate = autoGrant.EndDate?.ToString("yyyy-MM-dd");
                // The bool is encoded as an int: true becomes 1 and false becomes 0.
                client.Sender.grantCondition = autoGrant.GrantCondition ? 1 : 0;
                // Fields that fail to parse are skipped, so they keep whatever value the Sender
                // already held. For example, a Key of "2" sets expiryDateType to 2, while an empty
                // Key leaves it unchanged.
                if (int.TryParse(autoGrant.SelectedDateType.Key, out int expiryDateType))
                {
                    client.Sender.expiryDateType = expiryDateType;
                }
                if (int.TryParse(autoGrant.TotalCount, out int inum))
                {
                    client.Sender.totalCount = inum;
                }
                // inum is reused from the TotalCount parse. A failed ValidDays parse resets it to
                // 0 but does not assign it, so validDays is left untouched.
                if (int.TryParse(autoGrant.ValidDays, out inum))
                {
                    client.Sender.validDays = inum;
                }
            }

            client.ExecuteAsync(result =>
            {
                resultAction?.Invoke(result.GotData(), result.Msg, result.JData);
            });
        }


        /// <summary>
        /// Both times are cut to hour precision with "yyyy-MM-dd HH", so a time of 14:35 sends only
        /// "14" after the date. Null dates stay null.
        /// </summary>
        public static void GetSeckillActivityList(string name, string code, DateTime? startDate, DateTime? endDate, string status, PaginationParam pagination, Action<bool, string, R_List<R227016SeckillActivityList>> resultAction)
        {
            var client = new W227016SeckillActivityListApiClient()
            {
                Sender =
                {
                   ActivityCode = code,
                   ActivityName = name,
                   StartTime = startDate?.ToString("yyyy-MM-dd HH"),
                   EndTime = endDate?.ToString("yyyy-MM-dd HH"),
                   ActivityStatus = status,
                   PageNo = pagination.PageNumber,
                   PageSize = pagination.PageCount
                }
            };


            // Every seckill and repertory call passes true as the second ExecutePostAsync
            // argument. The later template, issuing and promotion calls leave it out.
            client.ExecutePostAsync(result =>
            {
                resultAction?.Invoke(result.GotData(), result.subMessage, result.data);
            }, true);
        }
        /// <summary>
        /// The int id is sent as text, so 12 becomes "12". The callback gets the activity detail
        /// from result.data.
        /// </summary>
        public static void GetSeckillActivityDetail(int activityId, Action<bool, string, R227015GetSeckillActivity> resultAction)
        {
            var client = new W227015GetSeckillActivityApiClient()
            {
                Sender =
                {
                    id = activityId.ToString()
                }
            };

            client.ExecutePostAsync(result => { resultAction?.Invoke(result.GotData(), result.subMessage, result.data); }, true);
        }


        /// <summary>
        /// Sends only the activity id. The callback gets the raw data object with the success flag
        /// and subMessage.
        /// </summary>
        public static void CloseSeckillActivity(string activityId, Action<bool, string, object> resultAction)
        {
            var client = new W227011CloseSeckillActivityApiClient()
            {
                Sender =
                {
                  ActivityId  = activityId
                }
            };

            client.ExecutePostAsync(result => { resultAction?.Invoke(result.GotData(), result.subMessage, result.data); }, true);
        }
        /// <summary>
        /// prodIds is passed as the same array reference given by the caller, together with the
        /// channel id.
        /// </summary>
        public static void CheckSeckillProduct(string  channelId, string[] prodIds, Action<bool ,string ,object> resultAction)
        {
            var client = new W227014CheckSeckillProdApiClient()
            {
                Sender =
                {
                    channelId = channelId,
                    prodIds = prodIds
                }
            };
            client.ExecutePostAsync(result => { resultAction?.Invoke(result.GotData(), result.subMessage, result.data); }, true);
        }

        /// <summary>
        /// An activity without SeckillActivityDetail is sent with a null Id. Both ActivityStartTime
        /// and ActivityEndTime must have values, or .Value throws InvalidOperationException before
        /// any request starts.
        /// </summary>
        public static void SaveOrEditSeckillActivity(ShowSeckillActivityModel activityModel, Action<bool, string, object> resultAction)
        {
            var client = new W227017SaveOrEditSeckillActivityApiClient()
            {
                Sender =
                {
                    Id = activityModel.SeckillActivityDetail?.SkActivityId,
                    ActivityName = activityModel.ActivityName,
                    ChannelId = activityModel.SelectedChannel.pricetypeId,
                    ChannelType = activityModel.SelectedChannel.pricetypeName,
                    EndTime = activityModel.ActivityEndTime.Value.ToString("yyyy-MM-dd HH:mm"),
                    StartTime = activityModel.ActivityStartTime.Value.ToString("yyyy-MM-dd HH:mm"),
                    SkProds = activityModel.ProdList.Select(p => new SeckillActivityProd()
                    {
                        ProdName = p.Info.prodNameZh,
                        ProdId = p.Info.prodId,
                        ProdSku = p.Info.prodSku,
                        ProdSkOriginalPrice = p.Price,
                        ProdSkPrice = p.SeckillPrice.ToString(),
                        ProdSkNum = int.Parse(p.SeckillStockCount),
                        ProdSkTotal = int.Parse(p.SeckillStockTotal),
                        storeNum = int.Parse(p.StoreLimitMaxNum)
                    }).ToArray()
                }
            };
            client.ExecutePostAsync(result => { resultAction?.Invoke(result.GotData(), result.subMessage, result.data); }, true);
        }


        /// <summary>
        /// The receive window is sent as dates only. Available and per-store counts are copied
        /// unchanged.
        /// </summary>
        public static void SaveRepertoryCoupon(ShowRepertoryCouponModel showRepertory, Action<bool, string, object> resultAction)
        {
            var client = new W227001SaveRepertoryCouponApiClient();
            client.Sender.CouponId = showRepertory.CouponId;
            client.Sender.StartDate = showRepertory.ReceiveStartDate?.ToString("yyyy-MM-dd");
            client.Sender.EndDate = showRepertory.ReceiveEndDate?.ToString("yyyy-MM-dd");
            client.Sender.CouponTotalNum = showRepertory.AvailableCount;
            client.Sender.StoreReceiveNum = showRepertory.StoreLimitCount;



            // Validity is sent in one of two forms, never both. Either a count of days or a start
            // and end date is sent, and the unused fields keep their defaults.
            if (showRepertory.ValidDateFormatIsDay)
            {
                client.Sender.CouponValidDays = showRepertory.ValidDays;
            }
            else
            {
                client.Sender.CouponStartDate = showRepertory.ValidStartDate?.ToString("yyyy-MM-dd");
                client.Sender.CouponEndDate = showRepertory.ValidEndDate?.ToString("yyyy-MM-dd");
            }

            client.ExecutePostAsync(result => { resultAction?.Invoke(result.GotData(), result.subMessage, result.data); }, true);
        }


        /// <summary>
        /// Sends the coupon id only. The callback gets the success flag, the message and the raw
        /// data.
        /// </summary>
        public static void StopRepertoryCoupon(string couponId, Action<bool, string, object> resultAction)
        {
            var client = new W227002StopRepertoryCouponApiClient()
            {
                Sender =
                {
                    CouponId = couponId
                }
            };

            client.ExecutePostAsync(result => { resultAction?.Invoke(result.GotData(), result.subMessage, result.data); }, true);
        }

        /// <summary>
        /// Looks up one repertory coupon by id and returns it as R227003GetRepertoryCoupon.
        /// </summary>
        public static void GetRepertoryCoupon(string couponId, Action<bool, string, R227003GetRepertoryCoupon> resultAction)
        {
            var client = new W227003GetRepertoryCouponApiClient()
            {
                Sender =
                {
                    CouponId = couponId
                }
            };

            client.ExecutePostAsync(result => { resultAction?.Invoke(result.GotData(), result.subMessage, result.data); }, true);
        }
        /// <summary>
        /// 优惠券推送监控-按门店查询
        /// </summary>
        /// <param name="busName">门店编码（长度为[13]）</param>
        /// <param name="mobile">手机号</param>
        /// <param name="successAction">查询结果操作</param>
        public static void QuerySrListForCoupon(string busName, string mobile, Action<bool, string, List<R11804SrCouponUse>> successAction)
        {
            var client = new W11804findSrCouponStatisticsList();
            client.Sender.busName = busName;
            client.Sender.mobile = mobile;
            client.ExecutePostAsync(result =>
            {
                // The callback is invoked without a null check, so callers must always supply
                // successAction.
                successAction.Invoke(result.GotData(), result.subMessage, result.data);
            });
        }

        /// <summary>
        /// 优惠券推送监控-按经销商查询
        /// </summary>
        /// <param name="pageNo"></param>
        /// <param name="pageSize"></param>
        /// <param name="dstName">经销商名称</param>
        /// <param name="mobile">手机号</param>
        /// <param name="successAction"></param>
        public static void QueryDstListForCoupon(int pageNo, int pageSize, string dstName, string mobile, Action<bool, string, R_List<R1131DstStatisticsInfo>> successAction)
        {
            // Paging and filters are copied unchanged, with no empty-to-null step, and the
            // callback is required here too.
            var client = new W1131getBradanexDstCouponStatisticsPageApiClient();
            client.Sender.pageNo = pageNo;
            client.Sender.pageSize = pageSize;
            client.Sender.dstName = dstName;
            client.Sender.mobile = mobile;
            client.ExecutePostAsync(result =>
             {
                 successAction.Invoke(result.GotData(), result.subMessage, result.data);
             });
        }

        /// <summary>
        /// This overload sends CouponName as exolian and CouponCode as id. Empty Keys from the four
        /// selector models become null. CouponType, CouponStatus, ApplyRuleType and DamageType must
        /// all be non-null.
        /// </summary>
        public static void GetCoupons(PaginationParam paginationParam, ShowCouponFilterModel filterData, Action<bool, string, R_List<R9908getTemplateList>> successAction)
        {

            var client = new W9908getTemplateListApiClient()
            {
                Sender =
                {
                    pageNo = paginationParam.PageNumber,
                     pageSize = paginationParam.PageCount,
                     exolian = filterData.CouponName,
                     id = filterData.CouponCode,
                     gradeType = string.IsNullOrEmpty(filterData.CouponType.Key)?null:  filterData.CouponType.Key,
                     status = string.IsNullOrEmpty(filterData.CouponStatus.Key) ? null : filterData.CouponStatus.Key,
                     startTime = !filterData.CreatedTimeBegin.HasValue ? null : filterData.CreatedTimeBegin.Value.ToTodayString(),
                     endTime = !filterData.CreatedTimeEnd.HasValue ? null : filterData.CreatedTimeEnd.Value.ToTodayString(),
                     applyRuleType = string.IsNullOrEmpty(filterData.ApplyRuleType.Key) ? null : filterData.ApplyRuleType.Key,
                     excludeType = string.IsNullOrEmpty(filterData.DamageType.Key)? null: filterData.DamageType.Key
                }
            };
            client.ExecutePostAsync(result =>
            {
                successAction.Invoke(result.GotData(), result.subMessage, result.data);
            });
        }

        /// <summary>
        /// couponIds is passed as the same list reference given by the caller. The callback gets a
        /// list of BradanexCouponTemplate.
        /// </summary>
        public static void GetCouponsInfo(List<string> couponIds, Action<bool, string, List<BradanexCouponTemplate>> successAction)
        {
            var client = new W9901getTemplateApiClient()
            {
                Sender =
                {
                    templateIds = couponIds
                }
            };
            client.ExecutePostAsync(result =>
            {
                successAction?.Invoke(result.GotData(), result.subMessage, result.data);
            });
        }
        
        /// <summary>
        /// This overload hands sendData to the client constructor instead of filling fields here,
        /// and sends it with ExecutePostAsync.
        /// </summary>
        public static void CreateCoupon(BradanexCouponTemplate sendData, Action<bool, string, R9900savePcCoupons> successAction)
        {
            var client = new W9900savePcCouponsApiClient(sendData);
            client.ExecutePostAsync(result =>
            {
                successAction?.Invoke(result.GotData(), result.subMessage, result.data);
            });
        }

        /// <summary>
        /// StartDate and EndDate go through DateTimeEx.ToTodayString by a direct static call.
        /// opUser is taken from BaseManager.CustomerId, not from the filter.
        /// </summary>
        public static void IssuingCoupon(ShowIssuingCouponFilterModel filterData, Action<bool, string, object> successAction)
        {
            var client = new W9907sendCouponsBatchApiClient();
            client.Sender.templateIds = filterData.CouponIds;
            client.Sender.startTime = DateTimeEx.ToTodayString(filterData.StartDate);
            client.Sender.endTime = DateTimeEx.ToTodayString(filterData.EndDate);
            client.Sender.customerIds = filterData.CustomerIds;
            client.Sender.phone = filterData.Phones;
            client.Sender.opUser = BaseManager.CustomerId;
            client.Sender.sendRole = filterData.SendRole;
            // A missing or non-numeric issue count falls back to 1. For example, "5" sends 5,
            // while "" or "abc" sends 1.
            if (int.TryParse(filterData.IssueNum, out int count))
            {
                client.Sender.count = count;
            }
            else
            {
                client.Sender.count = 1;
            }

            client.ExecutePostAsync(result =>
            {
                successAction?.Invoke(result.GotData(), result.subMessage, result.data);
            });
        }

        /// <summary>
        /// Sends the ids together with BaseManager.CustomerId as the operator. The result comes
        /// back as R9902setInvalid.
        /// </summary>
        public static void InvalidateCoupon(List<string> couponIds,Action<bool,string, R9902setInvalid> successAction)
        {
            var client = new W9902setInvalidApiClient()
            {
                Sender =
                {
                   opIds = couponIds,
                   opUser  = BaseManager.CustomerId
                }
            };

            client.ExecutePostAsync(result => { successAction?.Invoke(result.GotData(), result.subMessage, result.data); });
        }

        /// <summary>
        /// Same request shape as InvalidateCoupon, but the ids are handed to the recall client.
        /// </summary>
        public static void RecallCoupon(List<string> couponIds,Action<bool,string,R9903undoCouponsByTemplateIds> successAction)
        {
            var client = new W9903undoCouponsByTemplateIdsApiClient()
            {
                Sender =
                {
                    opIds = couponIds,
                    opUser = BaseManager.CustomerId
                }
            };

            client.ExecutePostAsync(result => { successAction?.Invoke(result.GotData(), result.subMessage, result.data); });
        }

        /// <summary>
        /// Same request shape as RecallCoupon, but the ids given are send ids and go to a different
        /// client.
        /// </summary>
        public static void RecallCouponBySendId(List<string> sendIds, Action<bool, string, R9904undoCouponsBySendIds> successAction)
        {
            var client = new W9904undoCouponsBySendIdsApiClient()
            {
                Sender =
                {
                    opIds = sendIds,
                    opUser = BaseManager.CustomerId
                }
            };

            client.ExecutePostAsync(result => { successAction?.Invoke(result.GotData(), result.subMessage, result.data); });
        }

        /// <summary>
        /// A null PromotionActivityDetail or a null start or end time each leave the matching field
        /// null. SelectedChannel must be non-null.
        /// </summary>
        public static void SubmitSecKillActivity(ShowSeckillActivityModel showSeckill, Action<bool, string, R229008saveOrEditActivity> successAction)
        {
            var client = new W229008saveOrEditActivityApiClient();
            client.Sender.activityId = showSeckill.PromotionActivityDetail?.activityId;
            client.Sender.activityName = showSeckill.ActivityName;
            client.Sender.startTime = showSeckill.ActivityStartTime?.ToString("yyyy-MM-dd HH:mm:ss");
            client.Sender.endTime = showSeckill.ActivityEndTime?.ToString("yyyy-MM-dd HH:mm:ss");
            client.Sender.pricetype = showSeckill.SelectedChannel.pricetypeId;

            List<Activityprod> prods = new List<Activityprod>();

            // The selected children of every product are flattened into one list. For example,
            // product A with two selected children and product B with one give three Activityprod
            // entries.
            foreach (var prod in showSeckill.ProdList)
            {
                // Select is lazy, but AddRange enumerates it right away. A blank or non-numeric
                // InventoryCount, MaxLimit or SeckillPrice therefore throws here, before anything
                // is sent, and double.Parse reads the price using the current culture.
                var item = prod.SelectedProdChildList.Select(p =>
                {
                    return new Activityprod()
                    {
                        totalAmount = int.Parse(p.InventoryCount),
                        expiredDesc = p.ExpirationDate,
                        maxLimit = int.Parse(p.MaxLimit),
                        price = double.Parse(p.SeckillPrice),
                        prodId = p.ProdId
                    };
                });
                prods.AddRange(item);
            }

            client.Sender.activityProds = prods.ToArray();
            client.ExecutePostAsync(result => { successAction?.Invoke(result.GotData(), result.subMessage, result.data); });
        }

        /// <summary>
        /// Times are sent to the second with "yyyy-MM-dd HH:mm:ss". isDelete and status are passed
        /// as given, and paging maps the same way as the other list queries.
        /// </summary>
        public static void GetPromotionActivityList(string name, string code, string isDelete, DateTime? startDate , DateTime? endDate, string status, PaginationParam pagination, Action<bool, string, R_List<R229009PromotionActivityList>> resultAction)
        {
            var client = new W229009findPromotionActivityList()
            {
                Sender =
                {
                    activityNum = code,
                    activityName = name,
                    startTime = startDate?.ToString("yyyy-MM-dd HH:mm:ss"),
                    endTime  = endDate?.ToString("yyyy-MM-dd HH:mm:ss"),
                    status = status,
                    isDelete = isDelete,
                    pageNo = pagination.PageNumber,
                    pageSize = pagination.PageCount
                }
            };

            client.ExecutePostAsync(result => { resultAction?.Invoke(result.GotData(), result.subMessage, result.data); });
        }

        /// <summary>
        /// The operator id and name are read from BaseManager at the moment of the call, together
        /// with the new status.
        /// </summary>
        public static void ModifyActivityStatus(string activityId, string status, Action<bool, string, R229007ModifyActivityStatus> resultAction)
        {
            var client = new W229007ModifyActivityStatusApiClient()
            {
                Sender =
                {
                    activityId = activityId,
                    status = status,
                    Operator = BaseManager.CustomerId,
                    operatorName = BaseManager.CurrentUserStoreName
                }
            };
            client.ExecutePostAsync(result => { resultAction?.Invoke(result.GotData(), result.subMessage, result.data); });
        }

        /// <summary>
        /// Same operator handling as ModifyActivityStatus, but it sends the isDelete flag instead
        /// of a status.
        /// </summary>
        public static void ModifyActivityRecycleStatus(string activityId, string isDelete, Action<bool, string, R229011ModifyPromotionActivityRecycleStatus> resultAction)
        {
            var client = new W229011ModifyPromotionActivityRecycleStatusApiClient()
            {
                Sender =
                {
                    activityId = activityId,
                    isDelete = isDelete,
                    Operator = BaseManager.CustomerId,
                    operatorName = BaseManager.CurrentUserStoreName
                }
            };
            client.ExecutePostAsync(result => { resultAction?.Invoke(result.GotData(), result.subMessage, result.data); });
        }
        /// <summary>
        /// Sends only the activity id and returns the promotion activity detail through the
        /// callback.
        /// </summary>
        public static void GetActivityDetail(string activityId, Action<bool, string, R229010GetPromotionActivityDetail> resultAction)
        {
            var client = new W229010GetPromotionActivityDetailApiClient()
            {
                Sender =
                {
                    activityId=activityId
                }
            };
            client.ExecutePostAsync(result => { resultAction?.Invoke(result.GotData(), result.subMessage, result.data); });
        }


    }
}

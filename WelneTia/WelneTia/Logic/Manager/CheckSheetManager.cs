/*
 * Builds one remote query per method from filter models and pagination, starts it asynchronously
 * and hands the outcome back through caller-supplied callbacks. Each call creates a fresh API
 * client, fills its request object (Conditions, Sender, param or a direct property) in an object
 * initializer, then calls ExecuteAsync or ExecutePostAsync. No method returns data or keeps state
 * between calls, so results reach callers only through the delegates. The first two queries split
 * success and failure into separate callbacks; later ones pass one callback a GotData flag, a
 * message and the payload together.
 */
using System;
using QuavoTor.Model.Contract;
using WelneTia.Logic.ApiClient;
using WelneTia.Model.Bindable;
using WelneTia.Model.Contract;
using QuavoTor.Service.Pagination;

namespace WelneTia.Logic.Manager
{
	/// <summary>
	/// Stateless facade: every method is static and builds a new client per call, so concurrent
	/// calls share no request objects through this class.
	/// </summary>
	public static class CheckSheetManager
	{
		/// <summary>
		/// Pages through check sheets filtered by order date range and seller name; the date
		/// strings are passed through as given, not parsed or reformatted. currentPagination is
		/// dereferenced directly, so it must not be null.
		/// </summary>
		public static void GetAllCheckSheet(string orderBeginDate, string orderEndDate, string salerPoiName, PaginationParam currentPagination, Action<R903QueryAllCheckSheet> successAction, Action<string> onFailed)
		{
			new W903QueryAllCheckSheetApiClient()
			{
				// A nested initializer without new sets members on the Conditions object the
				// client already holds, so that object must exist after construction. Empty filter
				// strings become null here, e.g. salerPoiName "" is sent as null rather than as an
				// empty value.
				Conditions =
				{
					pageNo = currentPagination.PageNumber,
					pageSize = currentPagination.PageCount,
					orderBeginDate = string.IsNullOrEmpty(orderBeginDate) ? null : orderBeginDate,
					orderEndDate = string.IsNullOrEmpty(orderEndDate) ? null : orderEndDate,
					salerPoiName = string.IsNullOrEmpty(salerPoiName) ? null : salerPoiName
				}
			}.ExecuteAsync((result) =>
			  {
				  // GotData decides the branch: on true only successAction receives JData,
				  // otherwise only onFailed receives Msg, so exactly one callback runs per result.
				  // Either callback may be null; the ?. calls then skip it silently.
				  if (result.GotData())
				  {
					  successAction?.Invoke(result.JData);
					  return;
				  }
				  else
				  {
					  onFailed?.Invoke(result.Msg);
					  return;
				  }
			  });
		}

		/// <summary>
		/// Takes no filter input; the client is run with whatever request it builds by default, and
		/// the result is routed the same way as in GetAllCheckSheet.
		/// </summary>
		public static void GetCurrentCheckSheet(Action<R902QueryCurrentCheckSheet> successAction, Action<string> onFailed)
		{
			new W902QueryCurrentCheckSheetApiClient().ExecuteAsync((result) =>
			{
				if (result.GotData())
				{
					successAction?.Invoke(result.JData);
					return;
				}
				else
				{
					onFailed?.Invoke(result.Msg);
					return;
				}
			});
		}

		/// <summary>
		/// periodDate and paymentStatus go into the initializer unchanged; every other condition is
		/// assigned inside the delegate passed to Set. payFilter is read without a null check, so a
		/// null filter model throws inside that delegate.
		/// </summary>
		public static void GetPayDetailCheckSheet(string periodDate, string paymentStatus, ShowPayFilterModel payFilter, PaginationParam currentPagination, Action<bool,string, R904QueryOnlineCheckSheet> GetDataAction)
		{
			new W904QueryOnlinePayCheckSheetApiClient
			{
				Conditions =
				{
					isPayment = paymentStatus,
					period = periodDate
				}
			}.Set(api =>
			 {
				 api.Conditions.deliverMan = string.IsNullOrEmpty(payFilter.DeliverMan) ? null : payFilter.DeliverMan;
				 // Nullable dates are written as year-month-day strings, e.g. a date of the 5th of
				 // the third month becomes a value like "-03-05" after the four-digit year; a null
				 // date stays null so that bound is not sent.
				 api.Conditions.orderEndDateStart = payFilter.EndDateBegin == null ? null : payFilter.EndDateBegin.Value.ToString("yyyy-MM-dd");
				 api.Conditions.orderEndDateEnd = payFilter.EndDateEnd == null ? null : payFilter.EndDateEnd.Value.ToString("yyyy-MM-dd");
				 api.Conditions.orderCreateDateStart = payFilter.OrderCreateDateStart == null ? null : payFilter.OrderCreateDateStart.Value.ToString("yyyy-MM-dd");
				 api.Conditions.orderCreateDateEnd = payFilter.OrderCreateDateEnd == null ? null : payFilter.OrderCreateDateEnd.Value.ToString("yyyy-MM-dd");
				 api.Conditions.orderNo = string.IsNullOrEmpty(payFilter.OrderNo) ? null : payFilter.OrderNo;
				 // PayType and SummaryPeriod forward their Key as is, without the empty-to-null
				 // conversion applied to the text fields above.
				 api.Conditions.payType = payFilter.PayType.Key;
				 api.Conditions.salerMobile = string.IsNullOrEmpty(payFilter.StoreMobile) ? null : payFilter.StoreMobile;
				 api.Conditions.salerPoiName = string.IsNullOrEmpty(payFilter.StoreName) ? null : payFilter.StoreName;
				 api.Conditions.summaryPeriod = payFilter.SummaryPeriod.Key;
				 //默认参数
				 api.Conditions.pageSize = currentPagination.PageCount;
				 // Pagination is copied last, and currentPagination must be non-null here as in
				 // the other paged queries.
				 api.Conditions.pageNo = currentPagination.PageNumber;
			 })
			 .ExecuteAsync((result)=> { GetDataAction?.Invoke(result.GotData(), result.Msg, result.JData); });
		}

		/// <summary>
		/// Summary of online pay bills: summary type and period come from the selected Keys, and
		/// the optional summary time range is formatted with HasValue checks, which behave the same
		/// as the == null checks used elsewhere.
		/// </summary>
		public static void GetOnlinePayBillsCollect(ShowPayFilterModel payFilter, PaginationParam currentPagination, Action<bool, string, R906QueryPayBillsCollect> getDataAction)
		{
			new W906QueryPayBillsCollectApiClient()
			{
				Conditions =
				{
					summaryType = payFilter.SummaryType.Key,
					summaryPeriod = payFilter.SummaryPeriod.Key,
					beginTime = payFilter.SummaryBeginTime.HasValue?payFilter.SummaryBeginTime.Value.ToString("yyyy-MM-dd"):null,
					endTime = payFilter.SummaryEndTime.HasValue ?payFilter.SummaryEndTime.Value.ToString("yyyy-MM-dd") : null,
					pageSize = currentPagination.PageCount,
					pageNo = currentPagination.PageNumber
				}
			}.ExecuteAsync(result=> { getDataAction?.Invoke(result.GotData(), result.Msg, result.JData); });
		}

	/// <summary>
	/// Unlike the other filters in this class, serialNumber is copied without turning empty into
	/// null, so an empty string reaches the request as an empty string. Period comes from the
	/// argument, not from payFilter.
	/// </summary>
	public static void GetFeesServiceDetail(string Period, ShowPayFilterModel payFilter, PaginationParam currentPagination, Action<bool,string, R907FeeServieAmount> GetDataAction)
		{
			new W907FeeServieAmountApiClient
			{
				Conditions =
				{
					summaryPeriod = Period,
					serialNumber = payFilter.SerialNumber,
					status = payFilter.WeekOrderStatus.Key,
					beginTime = payFilter.BillingCycleTimeBegin.HasValue ? payFilter.BillingCycleTimeBegin.Value.ToString("yyyy-MM-dd") : null,
					endTime = payFilter.BillingCycleTimeEnd.HasValue ? payFilter.BillingCycleTimeEnd.Value.ToString("yyyy-MM-dd") : null,
					//默认参数
					pageSize = currentPagination.PageCount,
					pageNo = currentPagination.PageNumber
				}
			}.ExecuteAsync((result ) =>{ GetDataAction?.Invoke(result.GotData(), result.Msg, result.JData); });
		}

		/// <summary>
		/// Defaults differ from the rest of the class: an empty or null serial number is sent as
		/// "", and an empty or null status Key is sent as "0" instead of null, e.g.
		/// WeekOrderStatus.Key "" becomes "0". cycleName is copied unchanged.
		/// </summary>
		public static void GetChargeOrderCheckSheet(ShowBillsFilterModel filterData, PaginationParam currentPagination, Action<bool, string, R981ChargeOrderBills> successAction)
		{
			new W981ChargeOrderApiClient()
			{
				Conditions =
				{
					pageNo = currentPagination.PageNumber,
					pageSize = currentPagination.PageCount,
					serialNumber = string.IsNullOrEmpty(filterData.SerialNumber) ? "":filterData.SerialNumber,
					weekOrderStatus = string.IsNullOrEmpty(filterData.WeekOrderStatus.Key) ? "0": filterData.WeekOrderStatus.Key,
					billingStatus = string.IsNullOrEmpty(filterData.BillingStatus.Key)? "0": filterData.BillingStatus.Key,
					cycleName = filterData.CycleName,
				}
			}.ExecuteAsync((result) =>
			{
				successAction?.Invoke(result.GotData(), result.Msg, result.JData); 
			});
		}

		/// <summary>
		/// Every string argument is copied into the request unchanged, so null and empty values are
		/// sent exactly as received; only pagination is read from an object and must be non-null.
		/// </summary>
		public static void GetOrderServiceCheckSheet(string serialNumber, string storeName, string orderId, string brandName, string waterType, PaginationParam currentPagination, Action<bool, string, R982OrderServiceBills> successAction)
		{
			new W982ChargeOrderDetailApiClient()
			{
				Conditions =
				{
					pageNo = currentPagination.PageNumber,
					pageSize = currentPagination.PageCount,
					serialNumber = serialNumber,
					storeName = storeName,
					orderId = orderId,
					brandName = brandName,
					waterType = waterType
				}
			}
			.ExecuteAsync((result) =>
			{
				successAction?.Invoke(result.GotData(), result.Msg, result.JData);
			});
		}

		/// <summary>
		/// Same pattern as GetOrderServiceCheckSheet with a different client: the five filter
		/// strings pass through untouched, and the combined result goes to successAction.
		/// </summary>
		public static void GetAddValueServiceCheckSheet(string serialNumber, string serviceCode, string serviceName, string tName, string name, PaginationParam currentPagination, Action<bool, string, R983ValueAddedServiceBills> successAction)
		{
			new W983ChargeOrderDetailApiClient()
			{
				Conditions =
				{
					pageNo = currentPagination.PageNumber,
					pageSize = currentPagination.PageCount,
					serialNumber = serialNumber,
					serviceCode = serviceCode,
					serviceName = serviceName,
					tName = tName,
					name = name
				}
			}.ExecuteAsync((result) =>
			{
				successAction?.Invoke(result.GotData(), result.Msg, result.JData);
			});
		}

		/// <summary>
		/// weekId and receiptType are forwarded verbatim with pagination; no formatting or
		/// defaulting happens here.
		/// </summary>
		public static void GetBillsDetailCheckSheet(string weekId, string receiptType, PaginationParam currentPagination, Action<bool, string, R984ChargeOrderCheckBills> successAction)
		{
			new W984ChargeOrderDetailApiClient()
			{
				Conditions =
				{
					pageNo = currentPagination.PageNumber,
					pageSize = currentPagination.PageCount,
					receiptType = receiptType,
					weekId = weekId
				}
			}.ExecuteAsync((result) =>
			{
				successAction?.Invoke(result.GotData(), result.Msg, result.JData);
			});
		}

		/// <summary>
		/// All parameters are optional, so this can be called with no arguments; a null date leaves
		/// that bound null, and the request object here is Sender rather than Conditions.
		/// </summary>
		public static void GetBratenexPayBillsCheckSheet(DateTime? startDate= null, DateTime? endDate = null, PaginationParam currentPagination= null, Action<bool, string, R1022BratenexPayBills> successAction= null)
		{
			var apiClient = new W1022BratenexPayBillsApiClient()
			{
				Sender =
				{
					startDate = startDate==null?null: startDate.Value.ToString("yyyy-MM-dd"),
					endDate = endDate == null ? null : endDate.Value.ToString("yyyy-MM-dd")
				}
			};
			// Paging is set only when a pagination object is supplied; otherwise pageNum and
			// pageSize keep whatever the client's Sender starts with. Both numbers are converted
			// to strings, e.g. page 3 with 20 rows becomes "3" and "20".
			if (currentPagination != null)
			{
				apiClient.Sender.pageNum = currentPagination.PageNumber.ToString();
				apiClient.Sender.pageSize = currentPagination.PageCount.ToString();
			}
			// The client is kept in a local variable only so the optional paging can be applied
			// before the request starts.
			apiClient.ExecuteAsync((result) =>{successAction?.Invoke(result.GotData(), result.Msg, result.JData);});
		}

		/// <summary>
		/// currentPagination?. yields null page values when no pagination is given, instead of
		/// leaving the fields alone as in GetBratenexPayBillsCheckSheet. The call uses
		/// ExecutePostAsync, whose result exposes subMessage and data instead of Msg and JData.
		/// </summary>
		public static void GetBratenexRestockBills(string verifyDate, PaginationParam currentPagination = null, Action<bool, string, R_List<R_InOutOrderBill>> successAction = null)
		{
			new W5421BratenexRestockBillsApiClient()
			{
				Sender =
				{
					pageNo = currentPagination?.PageNumber.ToString(),
					pageSize = currentPagination?.PageCount.ToString(),
					verifyDate = verifyDate
				}
			}.ExecutePostAsync((result) => {
				successAction?.Invoke(result.GotData(), result.subMessage, result.data);
			});
		}

		/// <summary>
		/// Same shape as GetBratenexRestockBills, differing only in the client and endpoint used.
		/// </summary>
		public static void GetBratenexReturnBills(string verifyDate, PaginationParam currentPagination = null, Action<bool, string, R_List<R_InOutOrderBill>> successAction = null)
		{
			new W5422BratenexReturnBillsApiClient()
			{
				Sender =
				{
					pageNo = currentPagination?.PageNumber.ToString(),
					pageSize = currentPagination?.PageCount.ToString(),
					verifyDate = verifyDate
				}
			}.ExecutePostAsync((result) => {
				successAction?.Invoke(result.GotData(), result.subMessage, result.data);
			});
		}

		/// <summary>
		/// Adds detailType to the restock/return request shape; the payload is a list of store
		/// order bills.
		/// </summary>
		public static void GetBratenexStoreOrderBills(string verifyDate,string detailType, PaginationParam currentPagination = null, Action<bool, string, R_List<R5423StoreOrderBill>> successAction = null)
		{
			new W5423BratenexStoreOrderBillsApiClient()
			{
				Sender =
				{
					pageNo = currentPagination?.PageNumber.ToString(),
					pageSize = currentPagination?.PageCount.ToString(),
					verifyDate = verifyDate,
					detailType = detailType
				}
			}.ExecutePostAsync((result) => {
				successAction?.Invoke(result.GotData(), result.subMessage, result.data);
			});
		}

		/// <summary>
		/// Looks up one order by number with no paging; the payload arrives as an array rather than
		/// an R_List.
		/// </summary>
		public static void GetBratenexStoreOrderBillsDetail(string orderNo, Action<bool, string, R5424StoreOrderBillsDetail[]> successAction = null)
		{
			new W5424BratenexStoreOrderBillsDetailApiClient()
			{
				Sender =
				{
					orderNo = orderNo
				}
			}.ExecutePostAsync((result) => {
				successAction?.Invoke(result.GotData(), result.subMessage, result.data);
			});
		}

		/// <summary>
		/// 获取在线结算中的账单总额
		/// </summary>
		/// <param name="serialNumber"></param>
		/// <param name="BillTimeBegin"></param>
		/// <param name="currentPagination"></param>
		/// <param name="successAction"></param>
		public static void GetBillingOrderCheckSheet(string serialNumber, DateTime? BillTimeBegin,PaginationParam currentPagination = null, Action<bool, string, R986BillingManagerCollect> successAction = null)
		{
			// An empty serial number becomes null, and BillTimeBegin is formatted as a
			// year-month-day string and sent as cycleName, not as a separate begin time.
			new W986BillingManagerCollectApiClient
			{
				Conditions = {
					serialNumber = string.IsNullOrEmpty(serialNumber) ? null : serialNumber,
					cycleName = BillTimeBegin == null ? null : BillTimeBegin.Value.ToString("yyyy-MM-dd")
				}
			}.ExecuteAsync((result) =>
			{
				successAction?.Invoke(result.GotData(), result.Msg, result.JData);
			});
		}


		/// <summary>
		/// 获取账单申请模糊查询数据
		/// </summary>
		/// <param name="applyCode"></param>
		/// <param name="applyStartTime"></param>
		/// <param name="applyEndTime"></param>
		/// <param name="billingSchedule"></param>
		/// <param name="currentPagination"></param>
		/// <param name="successAction"></param>
		public static void GetBillRecordCheckSheet(string applyCode, DateTime? applyStartTime, DateTime? applyEndTime, string billingSchedule, PaginationParam currentPagination, Action<bool, string, R987BillingRecordDetail> successAction)
		{
			// applyCode and billingSchedule are sent as received, while the two apply dates are
			// formatted only when present.
			new W987BillingRecordDetailApiClient
			{
				Conditions = {
					pageNo = currentPagination.PageNumber,
					pageSize = currentPagination.PageCount,
					applyCode = applyCode,
					applyStartTime = applyStartTime == null ? null : applyStartTime.Value.ToString("yyyy-MM-dd"), 
					applyEndTime = applyEndTime == null ? null : applyEndTime.Value.ToString("yyyy-MM-dd"), 
					billingSchedule = billingSchedule
				}
			}.ExecuteAsync((result) =>
				{
					successAction?.Invoke(result.GotData(), result.Msg, result.JData);
				});
		}

		/// <summary>
		/// 获取发票提供给款商的信息
		/// </summary>
		/// <param name="successAction"></param>
		public static void GetBillingInfoCheckSheet(Action<bool, string, R1003BillingInfo> successAction = null)
		{
			// Needs no input, so the client is constructed and executed directly; a null
			// successAction means the request still runs but its result is discarded.
			new W1003BillingInfoApiClient().ExecuteAsync((result) =>
			{
				successAction?.Invoke(result.GotData(), result.Msg, result.JData);
			});
		}


		/// <summary>
		/// 款商开发票申请
		/// </summary>
		/// <param name="billingApply"></param>
		/// <param name="successAction"></param>
		public static void ApplyBillingCheckSheet(S1004BillingApply billingApply, Action<bool, string, R1004BillingApply> successAction=null)
		{
			// The caller's apply object is assigned to BillingInfo as is; nothing here checks or
			// alters its contents before sending.
			new W1004BillingApplyApiClient { BillingInfo = billingApply }.ExecuteAsync((result) =>
			{
				successAction?.Invoke(result.GotData(), result.Msg, result.JData);
			});
		}

		/// <summary>
		/// 发票申请详情信息
		/// </summary>
		/// <param name="applyCode"></param>
		/// <param name="successAction"></param>
		public static void GetBillingDetailCheckSheet(string applyCode, Action<bool, string, R1007BillingDetail> successAction = null)
		{
			// Only the apply code is set, through a direct client property instead of a conditions
			// object.
			new W1007BillingDetailApiClient { ApplyCode =applyCode }.ExecuteAsync((result) =>
			{
				successAction?.Invoke(result.GotData(), result.Msg, result.JData);
			});
		}

		/// <summary>
		/// 账单清单列表查询
		/// </summary>
		/// <param name="filterData"></param>
		/// <param name="currentPagination"></param>
		/// <param name="successAction"></param>
		public static void GetBillsSummary(ShowBillsFilterSummaryModel filterData , PaginationParam currentPagination, Action<bool, string, R1011BillingSummary> successAction)
		{
			// Filters travel in the client's param object; period and summary types use the
			// selected Keys, and the optional range is formatted only for non-null dates.
			new W1011BillingSummaryApiClient
			{
				param =
				{
					periodType = filterData.SelectedPeriodType.Key,
					summaryType = filterData.SelectedSummaryType.Key,
					startDate = filterData.TimeBegin == null ? null : filterData.TimeBegin.Value.ToString("yyyy-MM-dd"),
					endDate = filterData.TimeEnd == null ? null : filterData.TimeEnd.Value.ToString("yyyy-MM-dd"),
					pageNo = currentPagination.PageNumber,
					pageSize = currentPagination.PageCount
				}
			}.ExecuteAsync((result) =>
			{
				successAction?.Invoke(result.GotData(), result.Msg, result.JData);
			});
		}

		/// <summary>
		/// 账单清单详情查询
		/// </summary>
		/// <param name="filterData"></param>
		/// <param name="currentPagination"></param>
		/// <param name="successAction"></param>
		public static void GetBillsSummaryDetail(ShowBillsFilterDetailModel filterData , PaginationParam currentPagination, Action<bool, string, R1013BillingSummaryDetail> successAction)
		{
			// Maps the detail filter model field by field: closing and settlement date ranges
			// become formatted strings, the selected options contribute their Keys, and text
			// fields such as StoreName are copied without empty-to-null conversion.
			new W1013BillingCostDetailApiClient
			{
				param =
				{
					summaryType = filterData.SummaryType,
					orderNo = filterData.OrderNo,
					closedStartDate = filterData.OrderBegin==null? null: filterData.OrderBegin.Value.ToString("yyyy-MM-dd"),
					closedEndDate = filterData.OrderEnd == null ? null : filterData.OrderEnd.Value.ToString("yyyy-MM-dd"),
					payedStartDate = filterData.SettleBegin == null ? null : filterData.SettleBegin.Value.ToString("yyyy-MM-dd"),
					payedEndDate = filterData.SettleEnd == null ? null : filterData.SettleEnd.Value.ToString("yyyy-MM-dd"),
					payType = filterData.SelectedPayType.Key,
					subPayType = filterData.SelectedSubPayType.Key,
					storeName = filterData.StoreName,
					storeMobile = filterData.StorePhoneNo,
					deliverMan = filterData.DriverMan,
					orderType = filterData.SelectedOrderType.Key,
					verifyStatus = filterData.SelectedVerifyType.Key,
					pageSize = currentPagination.PageCount,
					pageNo = currentPagination.PageNumber
				}
			}.ExecuteAsync((result) =>
			{
				successAction?.Invoke(result.GotData(), result.Msg, result.JData);
			
			});
		}

		/// <summary>
		/// 账单清单服务费详情查询
		/// </summary>
		/// <param name="orderNo"></param>
		/// <param name="currentPagination"></param>
		/// <param name="successAction"></param>
		public static void GetBillingServiceFee(string orderNo, PaginationParam currentPagination, Action<bool, string, R1014BillingServiceDetail> successAction)
		{
			// Fetches the service-fee lines for one order number, page by page.
			new W1014BillingServiceDetailApiClient
			{
				param =
				{
					pageNo = currentPagination.PageNumber,
					pageSize = currentPagination.PageCount,
					orderNo = orderNo
				}
			}.ExecuteAsync((result) =>
			{
				successAction?.Invoke(result.GotData(), result.Msg, result.JData);
			});
		}

		/// <summary>
		/// 其他账单清单查询
		/// </summary>
		/// <param name="summaryType"></param>
		/// <param name="startDate"></param>
		/// <param name="endDate"></param>
		/// <param name="currentPagination"></param>
		/// <param name="successAction"></param>
		public static void GetBillingOther(string summaryType, string startDate, string endDate, PaginationParam currentPagination, Action<bool, string, R1015BillingOtherDetail> successAction)
		{
			// startDate and endDate are already strings and are sent unchanged, so the caller is
			// responsible for their format.
			new W1015BillingOtherDetailApiClient
			{
				param =
				{
					pageNo = currentPagination.PageNumber,
					pageSize = currentPagination.PageCount,
					summaryType = summaryType,
					startDate = startDate,
					endDate = endDate
				}
			}.ExecuteAsync((result) =>
			{
				successAction?.Invoke(result.GotData(), result.Msg, result.JData);
			});
		}

		/// <summary>
		/// 账单清单订单详情查询
		/// </summary>
		/// <param name="filterData"></param>
		/// <param name="currentPagination"></param>
		/// <param name="successAction"></param>
		public static void GetBillsOrderDetail(ShowBillsFilterDetailModel filterData, PaginationParam currentPagination, Action<bool, string, R1017BillingOrderDetail> successAction)
		{
			// Builds the same param values as GetBillsSummaryDetail from the same filter model,
			// except that subPayType is not sent; only the client and the payload type differ
			// otherwise.
			new W1017BillingOrderDetailApiClient
			{
				param =
				{
					summaryType = filterData.SummaryType,
					orderNo = filterData.OrderNo,
					closedStartDate = filterData.OrderBegin == null ? null : filterData.OrderBegin.Value.ToString("yyyy-MM-dd"),
					closedEndDate = filterData.OrderEnd == null ? null : filterData.OrderEnd.Value.ToString("yyyy-MM-dd"),
					payedStartDate = filterData.SettleBegin == null ? null : filterData.SettleBegin.Value.ToString("yyyy-MM-dd"),
					payedEndDate = filterData.SettleEnd == null ? null : filterData.SettleEnd.Value.ToString("yyyy-MM-dd"),
					payType = filterData.SelectedPayType.Key,
					storeName = filterData.StoreName,
					storeMobile = filterData.StorePhoneNo,
					deliverMan = filterData.DriverMan,
					orderType = filterData.SelectedOrderType.Key,
					verifyStatus = filterData.SelectedVerifyType.Key,
					pageSize = currentPagination.PageCount,
					pageNo = currentPagination.PageNumber
				}
			}.ExecuteAsync((result) =>
			{
				successAction?.Invoke(result.GotData(), result.Msg, result.JData);
			});
		}

	}
}

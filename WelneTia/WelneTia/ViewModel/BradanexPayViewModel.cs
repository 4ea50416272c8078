/*
 * Backs a paged grid of bill-summary rows fetched through
 * CheckSheetManager.GetOnlinePayBillsCollect. OnInit builds a filter from the first entries of the
 * common dictionaries and triggers RefreshShowList, which drives LoadDataForPagination. That
 * method sets the column-visibility flags from the summary type, requests one page, and on success
 * replaces ShowList with wrapped rows and records the queried period. The jump commands turn a
 * clicked row into a DeliverCheckSheetModel and navigate the inner home page to a detail page, and
 * ExportFieldMapping defines the exported columns.
 */
using System.Windows.Input;
using QuavoTor;
using QuavoTor.Model;
using QuavoTor.Model.Bindable;
using QuavoTor.Service.Navigation;
using QuavoTor.Service.Pagination;
using QuavoTor.ViewModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using QuavoTor.Common;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using WelneTia.Model.Contract;
using WelneTia.Service;
using QuavoTor.Logic.Manager;
using Newtonsoft.Json;
namespace WelneTia.ViewModel
{
	public class BradanexPayViewModel : BaseDataGridViewModel<ShowCheckSheetModel>
	{
		private RelayCommand _goBack;

		private string _pageTitle;

		private string _predictDate;

		private RelayCommand _queryCmd;

		private List<KeyValuePair<string, string>> _summaryPeriodDic;

		private List<KeyValuePair<string, string>> _summaryTypeDic;

		/// <summary>
		/// Set only when a load succeeds, from the filter's period at that moment, so detail pages
		/// get the period of the rows on screen rather than a later, unsubmitted filter edit.
		/// </summary>
		private KeyValuePair<string, string> currentSummaryPeriod;

		private ShowPayFilterModel _payFilter;

		/// <summary>
		/// All three flags start true, so every column shows until a load applies a summary type.
		/// </summary>
		private bool _showAll = true;

		private bool _showComplated = true;

		private bool _showBalance = true;

		private RelayCommand<object> _jumpPaidInfoCmd;

		private RelayCommand<object> _jumpDoneInfoCmd;

		private RelayCommand<object> _jumpFeeServiceCmd;

		private RelayCommand<object> _jumpAllOrderCmd;

		public ShowPayFilterModel PayFilter
		{
			get
			{
				return _payFilter;
			}
			set
			{
				base.Set(() => PayFilter, ref _payFilter, value);
			}
		}

		public List<KeyValuePair<string, string>> SummaryPeriodDic
		{
			get
			{
				// Fetched once on first read and cached; an explicit set replaces the cache and
				// raises change notification.
				if (_summaryPeriodDic == null)
				{
					_summaryPeriodDic = BaseManager.GetCommonDict("summaryPeriod");
				}
				return _summaryPeriodDic;
			}
			set
			{
				base.Set(() => SummaryPeriodDic, ref _summaryPeriodDic, value);
			}
		}

		public List<KeyValuePair<string, string>> SummaryTypeDic
		{
			get
			{
				if (_summaryTypeDic == null)
				{
					_summaryTypeDic = BaseManager.GetCommonDict("summaryType");
				}
				return _summaryTypeDic;
			}
			set
			{
				base.Set(() => SummaryTypeDic, ref _summaryTypeDic, value);
			}
		}

		public string PageTitle
		{
			get
			{
				return _pageTitle;
			}
			set
			{
				base.Set(() => PageTitle, ref _pageTitle, value);
			}
		}

		public string PredictDate
		{
			get
			{
				return _predictDate;
			}
			set
			{
				base.Set(() => PredictDate, ref _predictDate, value);
			}
		}

		public bool ShowBalance
		{
			get
			{
				return _showBalance;
			}
			set
			{
				base.Set(() => ShowBalance, ref _showBalance, value);
			}
		}

		public bool ShowComplated
		{
			get
			{
				return _showComplated;
			}
			set
			{
				base.Set(() => ShowComplated, ref _showComplated, value);
			}
		}

		public bool ShowAll
		{
			get
			{
				return _showAll;
			}
			set
			{
				base.Set(() => ShowAll, ref _showAll, value);
			}
		}

		public RelayCommand GoBack
		{
			get
			{
				return _goBack ?? (_goBack = new RelayCommand(delegate
				{
					// Clears the filter back to its reset state and reloads, so the grid matches
					// the cleared filter.
					PayFilter.ResetData();
					RefreshShowList();
				}));
			}
		}

		public RelayCommand QueryCmd
		{
			get
			{
				return _queryCmd ?? (_queryCmd = new RelayCommand(delegate
				{
					RefreshShowList();
				}));
			}
		}

		public RelayCommand<object> JumpAllOrderCmd
		{
			get
			{
				return _jumpAllOrderCmd ?? (_jumpAllOrderCmd = new RelayCommand<object>(delegate(object obj)
				{
					// No period, status or totals are set here, so the detail page opens without
					// any row context.
					DeliverCheckSheetModel deliverModel = new DeliverCheckSheetModel();
					deliverModel.DiaLogService = DialogService;
					ViewModelLocator.Common.HomeInnerPageService.Navigate("BradanexPayDetailPage", deliverModel);
				}));
			}
		}

		public RelayCommand<object> JumpPaidInfoCmd
		{
			get
			{
				return _jumpPaidInfoCmd ?? (_jumpPaidInfoCmd = new RelayCommand<object>(delegate(object obj)
				{
					// Ignores a null or non-row parameter, so a binding that passes something else
					// does nothing.
					if (obj != null && obj is ShowCheckSheetModel)
					{
						ShowCheckSheetModel showCheckSheetModel = obj as ShowCheckSheetModel;
						DeliverCheckSheetModel deliverCheckSheetModel = new DeliverCheckSheetModel();
						// The paid view sends status "1" with the verified order count and amount;
						// JumpDoneInfoCmd differs by sending an empty status with the closed count
						// and amount.
						deliverCheckSheetModel.PaymentStatus = "1";
						deliverCheckSheetModel.Period = showCheckSheetModel.ShowData906.summaryPeriod;
						// Carries the period of the last successful query, not necessarily the
						// filter's current value.
						deliverCheckSheetModel.SummaryType = currentSummaryPeriod;
						deliverCheckSheetModel.OrderTotal = showCheckSheetModel.ShowData906.shouldPayToDealer;
						deliverCheckSheetModel.OrderNum = showCheckSheetModel.ShowData906.verificationTotalOrderNum;
						deliverCheckSheetModel.DiaLogService = DialogService;
						ViewModelLocator.Common.HomeInnerPageService.Navigate("BradanexPayDetailPage", deliverCheckSheetModel);
					}
				}));
			}
		}

		public RelayCommand<object> JumpDoneInfoCmd
		{
			get
			{
				return _jumpDoneInfoCmd ?? (_jumpDoneInfoCmd = new RelayCommand<object>(delegate(object obj)
				{
					if (obj != null && obj is ShowCheckSheetModel)
					{
						ShowCheckSheetModel showCheckSheetModel = obj as ShowCheckSheetModel;
						DeliverCheckSheetModel deliverCheckSheetModel = new DeliverCheckSheetModel();
						deliverCheckSheetModel.PaymentStatus = "";
						deliverCheckSheetModel.Period = showCheckSheetModel.ShowData906.summaryPeriod;
						deliverCheckSheetModel.SummaryType = currentSummaryPeriod;
						deliverCheckSheetModel.OrderNum = showCheckSheetModel.ShowData906.closedTotalOrderNum;
						deliverCheckSheetModel.OrderTotal = showCheckSheetModel.ShowData906.closedShouldPayToDealer;
						deliverCheckSheetModel.DiaLogService = DialogService;
						ViewModelLocator.Common.HomeInnerPageService.Navigate("BradanexPayDetailPage", deliverCheckSheetModel);
					}
				}));
			}
		}

		public RelayCommand<object> JumpFeeServiceCmd
		{
			get
			{
				return _jumpFeeServiceCmd ?? (_jumpFeeServiceCmd = new RelayCommand<object>(delegate(object obj)
				{
					if (obj != null && obj is ShowCheckSheetModel)
					{
						ShowCheckSheetModel showCheckSheetModel = obj as ShowCheckSheetModel;
						DeliverCheckSheetModel deliverCheckSheetModel = new DeliverCheckSheetModel();
						// The fee-service page gets only the row's period and the dialog service.
						deliverCheckSheetModel.Period = showCheckSheetModel.ShowData906.summaryPeriod;
						deliverCheckSheetModel.DiaLogService = DialogService;
						ViewModelLocator.Common.HomeInnerPageService.Navigate("BradanexFeesServiceDetailPage", deliverCheckSheetModel);
					}
				}));
			}
		}

		public BradanexPayViewModel()
		{
		}

		protected override void OnInit()
		{
			base.OnInit();
			// PayFilter must exist before RefreshShowList, because LoadDataForPagination reads its
			// SummaryType and passes it to the query.
			PayFilter = new ShowPayFilterModel();
			// The first entry is chosen only when the dictionary has two or more entries; with
			// zero or one entry the default pair (null key and value) is used. For example, 3
			// entries give entry 0, but 1 entry gives the default.
			PayFilter.SummaryType = ((SummaryTypeDic.Count <= 1) ? default(KeyValuePair<string, string>) : SummaryTypeDic[0]);
			PayFilter.SummaryPeriod = ((SummaryPeriodDic.Count <= 1) ? default(KeyValuePair<string, string>) : SummaryPeriodDic[0]);
			RefreshShowList();
		}

		protected override void OnLoaded()
		{
			base.OnLoaded();
		}

		protected override void LoadDataForPagination()
		{
			// Empties the visible rows before the request, so stale rows are not shown while the
			// page loads.
			ShowList.Clear();
			base.LoadDataForPagination();
			// A null filter yields a null key, which matches no case and leaves the flags
			// unchanged.
			string key = (PayFilter == null) ? null : PayFilter.SummaryType.Key;
			switch (key)
			{
				case "all":
					// "all" shows both column groups, "onlyClosed" hides the balance columns, and
					// "onlyVerified" hides the completed columns. Any other key keeps whatever the
					// previous load set.
					ShowBalance = (ShowComplated = true);
					break;
				case "onlyClosed":
					ShowBalance = false;
					ShowComplated = true;
					break;
				case "onlyVerified":
					ShowComplated = false;
					ShowBalance = true;
					break;
			}
			// The callback fills the pagination totals that the base class uses for paging, and it
			// builds a new collection instead of adding to the cleared one.
			CheckSheetManager.GetOnlinePayBillsCollect(PayFilter, base.CurrentPagination, delegate(bool isSuc, string errorMsg, R906QueryPayBillsCollect result)
			{
				if (isSuc)
				{
					currentSummaryPeriod = PayFilter.SummaryPeriod;
					base.CurrentPagination.TotalCount = result.totalCount;
					base.CurrentPagination.TotalPage = result.totalPage;
					ObservableCollection<ShowCheckSheetModel> observableCollection = new ObservableCollection<ShowCheckSheetModel>();
					// Rows are numbered from 1 within the returned page. For example, a 3-item
					// list gets SortIndex 1, 2 and 3 on every page.
					for (int i = 0; i < result.list.Length; i++)
					{
						ShowCheckSheetModel showCheckSheetModel = new ShowCheckSheetModel(result.list[i], i + 1);
						observableCollection.Add(showCheckSheetModel);
					}
					// Assigning a new collection lets the grid rebind once instead of once per
					// added row.
					ShowList = observableCollection;
				}
				else
				{
					// On failure the old totals stay, ShowList stays empty from the earlier Clear,
					// and the server message is shown in a dialog.
					LoadingStatus = LoadingStatusType.Error;
					DialogService.ShowMessage(errorMsg, "提示");
				}
			});
		}

		protected override string ExportFieldMapping()
		{
			base.ExportFieldMapping();
			// Discards any columns the base call added, so the export has only the columns below,
			// in this order.
			ExportMapping.Clear();
			// Each entry pairs a column header with a reader that pulls that cell from a row,
			// mostly from ShowData906.
			ExportMapping.Add(new KeyValuePair<string, Func<ShowCheckSheetModel, object>>("序号", (ShowCheckSheetModel p) => p.SortIndex));
			ExportMapping.Add(new KeyValuePair<string, Func<ShowCheckSheetModel, object>>("汇总日期", (ShowCheckSheetModel p) => p.ShowData906.summaryPeriod));
			ExportMapping.Add(new KeyValuePair<string, Func<ShowCheckSheetModel, object>>("移动支付应收总额", (ShowCheckSheetModel p) => p.ShowData906.shouldPayToDealer));
			ExportMapping.Add(new KeyValuePair<string, Func<ShowCheckSheetModel, object>>("订单服务实扣总额", (ShowCheckSheetModel p) => p.ShowData906.realReceiveFromDealer));
			ExportMapping.Add(new KeyValuePair<string, Func<ShowCheckSheetModel, object>>("实收总额", (ShowCheckSheetModel p) => p.ShowData906.realPayToDealer));
			ExportMapping.Add(new KeyValuePair<string, Func<ShowCheckSheetModel, object>>("结算订单总数", (ShowCheckSheetModel p) => p.ShowData906.verificationTotalOrderNum));
			ExportMapping.Add(new KeyValuePair<string, Func<ShowCheckSheetModel, object>>("结算周期", (ShowCheckSheetModel p) => p.ShowData906.verificationPeriod));
			ExportMapping.Add(new KeyValuePair<string, Func<ShowCheckSheetModel, object>>("完成订单总数", (ShowCheckSheetModel p) => p.ShowData906.closedTotalOrderNum));
			ExportMapping.Add(new KeyValuePair<string, Func<ShowCheckSheetModel, object>>("完成订单总额", (ShowCheckSheetModel p) => p.ShowData906.closedTotalOrderAmount));
			ExportMapping.Add(new KeyValuePair<string, Func<ShowCheckSheetModel, object>>("门店实付总额", (ShowCheckSheetModel p) => p.ShowData906.otherTotal));
			ExportMapping.Add(new KeyValuePair<string, Func<ShowCheckSheetModel, object>>("随机立减总额", (ShowCheckSheetModel p) => p.ShowData906.payOccurrenceDiscount));
			ExportMapping.Add(new KeyValuePair<string, Func<ShowCheckSheetModel, object>>("惠下单优惠券总额", (ShowCheckSheetModel p) => p.ShowData906.bradanexCouponCost));
			ExportMapping.Add(new KeyValuePair<string, Func<ShowCheckSheetModel, object>>("18大促折扣总额", (ShowCheckSheetModel p) => p.ShowData906.discount18));
			ExportMapping.Add(new KeyValuePair<string, Func<ShowCheckSheetModel, object>>("订货会惠下单出资费用", (ShowCheckSheetModel p) => p.ShowData906.winSalerPrice));
			ExportMapping.Add(new KeyValuePair<string, Func<ShowCheckSheetModel, object>>("订货会服务费", (ShowCheckSheetModel p) => p.ShowData906.winsalerCharge));
			ExportMapping.Add(new KeyValuePair<string, Func<ShowCheckSheetModel, object>>("手续费总额", (ShowCheckSheetModel p) => p.ShowData906.orderCharge));
			ExportMapping.Add(new KeyValuePair<string, Func<ShowCheckSheetModel, object>>("移动支付应收总额", (ShowCheckSheetModel p) => p.ShowData906.closedShouldPayToDealer));
			ExportMapping.Add(new KeyValuePair<string, Func<ShowCheckSheetModel, object>>("结算日期", (ShowCheckSheetModel p) => p.ShowData906.expectToArrive));
			// The returned string is a fixed title for the exported list.
			return "惠下单移动支付对账单列表";
		}
	}
}

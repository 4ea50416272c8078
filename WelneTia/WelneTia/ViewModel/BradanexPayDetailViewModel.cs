/*
 * Shows a paged grid of mobile-payment reconciliation rows, fetched through
 * CheckSheetManager.GetPayDetailCheckSheet. OnInit reads an optional DeliverCheckSheetModel from
 * the navigation context and uses it to set up the filter and the IsAllOrder, IsPaid and Period
 * flags. OnLoaded and QueryCmd call RefreshShowList, and the paging override works out the payment
 * status to send: IsPaid forces "1", otherwise the filter's chosen key is used. A successful
 * callback replaces ShowList, updates the page totals and recomputes IsHasOutlier from the rows.
 * ToProductPage opens an order's product page, and ExportFieldMapping fills the export columns
 * once.
 */
using GalaSoft.MvvmLight;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using QuavoTor.Model.Bindable;

namespace WelneTia.ViewModel
{
    public class BradanexPayDetailViewModel : QuavoTor.ViewModel.BaseDataGridViewModel<Model.Bindable.ShowCheckSheetModel>
    {
        public BradanexPayDetailViewModel()
        {
        }

        #region 成员变量

        private RelayCommand _goBack;

        private RelayCommand _queryCmd;

        private RelayCommand<Model.Bindable.ShowCheckSheetModel> _toProductPage;

        private Model.Bindable.ShowPayFilterModel _payFilter;
        public Model.Bindable.ShowPayFilterModel PayFilter
        {
            get { return this._payFilter; }
            set { this.Set(() => this.PayFilter, ref this._payFilter, value); }
        }
        /// <summary>
        /// Set to true in OnInit when the context has no period, meaning the page was opened
        /// without picking a specific cycle.
        /// </summary>
        private bool _isAllOrder;
        public bool IsAllOrder
        {
            get { return _isAllOrder; }
            set { this.Set(() => IsAllOrder, ref this._isAllOrder, value); }
        }
        /// <summary>
        /// 筛选条件是否是已付款
        /// </summary>
        private bool _isPaid;
        /// <summary>
        /// When true, it overrides the filter's own payment status in LoadDataForPagination.
        /// </summary>
        public bool IsPaid
        {
            get { return this._isPaid; }
            set { this.Set(() => this.IsPaid, ref this._isPaid, value); }
        }
        /// <summary>
        /// 表格中是否有异常
        /// </summary>
        private bool _isHasOutlier;
        /// <summary>
        /// Recomputed after each successful page load from the IsOutlier flag of the rows on that
        /// page.
        /// </summary>
        public bool IsHasOutlier
        {
            get { return this._isHasOutlier; }
            set { this.Set(() => this.IsHasOutlier, ref this._isHasOutlier, value); }
        }

        private Model.Bindable.DeliverCheckSheetModel _initData;
        public Model.Bindable.DeliverCheckSheetModel InitData
        {
            get { return this._initData; }
            set { this.Set(() => this.InitData, ref this._initData, value); }
        }
        /// <summary>
        /// 周期时间
        /// </summary>
        private string _period;
        /// <summary>
        /// Copied from InitData.Period in OnInit; the load call reads InitData?.Period directly,
        /// not this property.
        /// </summary>
        public string Period
        {
            get { return this._period; }
            set { this.Set(() => this.Period, ref this._period, value); }
        }

        #endregion

        #region 交互逻辑
        /// <summary>
        /// 返回上层
        /// </summary>
        public RelayCommand GoBack
        {
            // Delegates to the shared inner-page service, which owns the navigation history.
            get { return _goBack ?? (_goBack = new RelayCommand(() => { ViewModelLocator.Common.HomeInnerPageService.GoBack(); })); }
        }

        public RelayCommand QueryCmd
        {
            get
            {
                return this._queryCmd ?? (this._queryCmd = new RelayCommand(() =>
                {
                    this.RefreshShowList();
                }));
            }
        }

        public RelayCommand<Model.Bindable.ShowCheckSheetModel> ToProductPage
        {
            get
            {
                // The parameter is the clicked row; only its PaymentModel.orderId is copied into a
                // new DeliverOrderModel.
                return _toProductPage ?? (_toProductPage = new RelayCommand<Model.Bindable.ShowCheckSheetModel>(item =>
                {
                    Model.Bindable.DeliverOrderModel deliverModel = new Model.Bindable.DeliverOrderModel();
                    deliverModel.OrderId = item.PaymentModel.orderId;
                    // The target page receives the order wrapped in a DeliverModel together with
                    // this view model's dialog service.
                    ViewModelLocator.Common.HomeInnerPageService.Navigate("OrderProductPage",
                       new QuavoTor.Model.Bindable.DeliverModel() { Info = deliverModel, DiaLogService = this.DialogService });
                }));
            }
        } 
        #endregion

        #region 基类重写方法

        protected override void OnInit()
        {
            base.OnInit();
            // The filter is created before the context is read, so it is not null when loading
            // runs, even without a context.
            PayFilter = new Model.Bindable.ShowPayFilterModel();
            // The as-cast yields null both for a null context and for a context of another type,
            // so either case skips the whole block and leaves all flags false.
            if ((this.DeliverContext as Model.Bindable.DeliverCheckSheetModel) != null)
            {
                this.InitData = this.DeliverContext as Model.Bindable.DeliverCheckSheetModel;
                // The summary type from the caller becomes the filter's SummaryPeriod and is sent
                // with every query.
                PayFilter.SummaryPeriod = InitData.SummaryType;
                this.Period = InitData.Period;
          
                // An empty period sets IsAllOrder; otherwise IsPaid is set only when PaymentStatus
                // is exactly "1". For example, a period with status "0" leaves both flags false,
                // and the status then comes from the filter.
                if (string.IsNullOrEmpty(InitData.Period))
                {
                      this.IsAllOrder = true;
                }
                else//点了具体的周期导航进来
                {
                    if (InitData.PaymentStatus == "1")
                    {
                        this.IsPaid = true;
                    }
                }
            }

        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            this.RefreshShowList();
        }

        protected override void LoadDataForPagination()
        {
            base.LoadDataForPagination();
            // Picks the status to send. When IsPaid is true, "1" is sent whatever the user chose
            // in the filter; otherwise the key of PayFilter.PaymentStatus is sent.
            string tmpPaymentStatus=string.Empty;
            if (this.IsPaid)
            {
                tmpPaymentStatus = "1";
            }
            else
            {
                tmpPaymentStatus = PayFilter.PaymentStatus.Key;
            }
            // The period comes from InitData, so it is null when no context was given; the filter
            // and pagination are sent as they are now.
            CheckSheetManager.GetPayDetailCheckSheet(this.InitData?.Period,tmpPaymentStatus, this.PayFilter,this.CurrentPagination, (isSuc,ErrorMsg,result)=>
            {
                if (isSuc&&result!=null)
                {
                    // The server's totals overwrite the pagination counts, so page controls follow
                    // the latest query.
                    this.CurrentPagination.TotalCount = result.totalCount;
                    this.CurrentPagination.TotalPage = result.totalPage;
                    ObservableCollection<Model.Bindable.ShowCheckSheetModel> dataSourceCollection = new ObservableCollection<Model.Bindable.ShowCheckSheetModel>();
                    // Row numbers come from the position within this page and start again on each
                    // page: a page of three rows is numbered 1, 2, 3.
                    for (var i = 0; i < result.list.Length; i++)
                    {
                        Model.Bindable.ShowCheckSheetModel model = new Model.Bindable.ShowCheckSheetModel(result.list[i], i+1);
                        dataSourceCollection.Add(model);
                    }
                    // The old list is emptied and then replaced with the freshly built collection.
                    this.ShowList.Clear();
                    this.ShowList = dataSourceCollection;
                    // True if at least one row on the current page is an outlier; an empty page
                    // gives false.
                    this.IsHasOutlier = this.ShowList.Any(p => p.IsOutlier);

                }
                else
                {
                    // On failure, or on success with a null result, the rows and IsHasOutlier keep
                    // their previous values; only the error status and the message change.
                    this.LoadingStatus = QuavoTor.Service.Pagination.LoadingStatusType.Error;
                    this.DialogService.ShowMessage(ErrorMsg, "提示");
                }
            });
        }

        protected override string ExportFieldMapping()
        {
            base.ExportFieldMapping();
            // The mapping is filled only while empty, so repeated exports do not add duplicate
            // columns; each entry pairs a column header with a selector applied to each row.
            if (this.ExportMapping.Count == 0)
            {
                this.ExportMapping.Add(new KeyValuePair<string, Func<Model.Bindable.ShowCheckSheetModel, object>>("序号", (p) => p.SortIndex));
                this.ExportMapping.Add(new KeyValuePair<string, Func<Model.Bindable.ShowCheckSheetModel, object>>("结算状态", (p) => p.PayStatus.Value));
                this.ExportMapping.Add(new KeyValuePair<string, Func<Model.Bindable.ShowCheckSheetModel, object>>("订单完成日期", (p) => p.OrderEndTime));
                this.ExportMapping.Add(new KeyValuePair<string, Func<Model.Bindable.ShowCheckSheetModel, object>>("结算日期", (p) => p.PaymentModel.bradanexPayTime));
                this.ExportMapping.Add(new KeyValuePair<string, Func<Model.Bindable.ShowCheckSheetModel, object>>("应收金额", (p) => p.PaymentModel.shouldAmount));
                this.ExportMapping.Add(new KeyValuePair<string, Func<Model.Bindable.ShowCheckSheetModel, object>>("订单编码", (p) => p.PaymentModel.orderNo));
                this.ExportMapping.Add(new KeyValuePair<string, Func<Model.Bindable.ShowCheckSheetModel, object>>("门店名称", (p) => p.PaymentModel.salerPoiName));
                this.ExportMapping.Add(new KeyValuePair<string, Func<Model.Bindable.ShowCheckSheetModel, object>>("店主", (p) => p.PaymentModel.salerMan));
                this.ExportMapping.Add(new KeyValuePair<string, Func<Model.Bindable.ShowCheckSheetModel, object>>("门店手机号", (p) => p.PaymentModel.salerMobile));
                this.ExportMapping.Add(new KeyValuePair<string, Func<Model.Bindable.ShowCheckSheetModel, object>>("订单状态", (p) => p.OrderStatus.Value));
                this.ExportMapping.Add(new KeyValuePair<string, Func<Model.Bindable.ShowCheckSheetModel, object>>("送货司机", (p) => p.PaymentModel.deliverMan));
                this.ExportMapping.Add(new KeyValuePair<string, Func<Model.Bindable.ShowCheckSheetModel, object>>("订单金额", (p) => p.PaymentModel.totalMoney));
                this.ExportMapping.Add(new KeyValuePair<string, Func<Model.Bindable.ShowCheckSheetModel, object>>("门店实付金额", (p) => p.PaymentModel.otherTotal));
                this.ExportMapping.Add(new KeyValuePair<string, Func<Model.Bindable.ShowCheckSheetModel, object>>("随机立减", (p) => p.PaymentModel.payDiscount));
                this.ExportMapping.Add(new KeyValuePair<string, Func<Model.Bindable.ShowCheckSheetModel, object>>("18大促折扣", (p) => p.PaymentModel.discount18));
                this.ExportMapping.Add(new KeyValuePair<string, Func<Model.Bindable.ShowCheckSheetModel, object>>("手续费", (p) => p.PaymentModel.rate));
                this.ExportMapping.Add(new KeyValuePair<string, Func<Model.Bindable.ShowCheckSheetModel, object>>("订货会惠下单出资费用", (p) => p.PaymentModel.winSalerPrice));
                this.ExportMapping.Add(new KeyValuePair<string, Func<Model.Bindable.ShowCheckSheetModel, object>>("订货会服务费", (p) => p.PaymentModel.winsalerCharge));
                this.ExportMapping.Add(new KeyValuePair<string, Func<Model.Bindable.ShowCheckSheetModel, object>>("惠下单优惠券成本", (p) => p.PaymentModel.couponCostBRADANEX));
                this.ExportMapping.Add(new KeyValuePair<string, Func<Model.Bindable.ShowCheckSheetModel, object>>("惠下单优惠券名称", (p) => p.PaymentModel.couponTitle));
                this.ExportMapping.Add(new KeyValuePair<string, Func<Model.Bindable.ShowCheckSheetModel, object>>("订单创建时间", (p) => p.PaymentModel.orderDate));
                this.ExportMapping.Add(new KeyValuePair<string, Func<Model.Bindable.ShowCheckSheetModel, object>>("订单完成时间", (p) => p.PaymentModel.endDate));
                this.ExportMapping.Add(new KeyValuePair<string, Func<Model.Bindable.ShowCheckSheetModel, object>>("所属经销商/品牌", (p) => p.PaymentModel.brandName));
                this.ExportMapping.Add(new KeyValuePair<string, Func<Model.Bindable.ShowCheckSheetModel, object>>("业代姓名", (p) => p.PaymentModel.srName));
            }
            // Returns a fixed name for the export.
            return "惠下单移动支付对账单明细列表";
        } 
        #endregion
    }
}

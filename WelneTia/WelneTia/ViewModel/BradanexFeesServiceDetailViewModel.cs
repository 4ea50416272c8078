/*
 * Shows a paged grid of fee-service detail rows for one period, fetched through
 * CheckSheetManager.GetFeesServiceDetail. OnInit builds an empty PayFilter and, when the
 * navigation context is a DeliverCheckSheetModel, keeps it as InitData and copies its serial
 * number into the filter. OnLoaded and QueryCmd both call RefreshShowList, and the paging override
 * sends InitData's period, PayFilter and CurrentPagination to the manager. Its callback either
 * replaces ShowList and the page totals, or sets an error status and shows the message.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using WelneTia.Model.Contract;

namespace WelneTia.ViewModel
{
    public class BradanexFeesServiceDetailViewModel : QuavoTor.ViewModel.BaseDataGridViewModel<ShowCheckSheetModel>
    {
        private RelayCommand _goBack;

        private ShowPayFilterModel _payFilter;

        private RelayCommand _queryCmd;

        /// <summary>
        /// Set to true only in OnInit, when the incoming context carries a serial number; nothing
        /// in this class sets it back to false.
        /// </summary>
        private bool _isFilterVisble;

        public bool IsFilterVisble
        {
            get { return this._isFilterVisble; }
            set
            {
                this.Set(() => this.IsFilterVisble, ref this._isFilterVisble, value);
            }
        }

        public ShowPayFilterModel PayFilter
        {
            get { return this._payFilter; }
            set { this.Set(() => this.PayFilter, ref this._payFilter, value); }
        }
        private DeliverCheckSheetModel _initData;
        public DeliverCheckSheetModel InitData
        {
            get { return this._initData; }
            set { this.Set(() => this.InitData, ref this._initData, value); }
        }
        public RelayCommand QueryCmd
        {
            get
            {
                // The command is created on first read and cached, so every binding gets the same
                // instance.
                return this._queryCmd ?? (this._queryCmd = new RelayCommand(() =>
                {
                    this.RefreshShowList();
                }));
            }
        }
        public RelayCommand GoBack
        {
            get { return _goBack ?? (_goBack = new RelayCommand(() => { ViewModelLocator.Common.HomeInnerPageService.GoBack(); })); }
        }
        protected override void OnInit()
        {
            base.OnInit();
            // The filter is created before the context is read, so PayFilter is not null when
            // loading runs, even when no context was passed.
            PayFilter = new ShowPayFilterModel();
            if ((this.DeliverContext != null) && ((this.DeliverContext as DeliverCheckSheetModel) != null))
            {
                InitData = this.DeliverContext as DeliverCheckSheetModel;
                // Only a non-empty serial number fills the filter and shows the filter panel; a
                // null or empty one leaves the filter blank and IsFilterVisble false.
                if (!string.IsNullOrEmpty(InitData?.SerialNumber))
                {
                        this.PayFilter.SerialNumber = InitData?.SerialNumber;
                        this.IsFilterVisble = true;
              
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
            // With no InitData the period argument is null; the callback returns a success flag,
            // an error message and the page result.
            CheckSheetManager.GetFeesServiceDetail(this.InitData?.Period, this.PayFilter, this.CurrentPagination, (isSuc, errorMsg, result) =>
            {
                if (isSuc&&result!=null)
                {
                    // The server's totals overwrite the pagination counts, so page controls follow
                    // the latest query.
                    this.CurrentPagination.TotalCount = result.totalCount;
                    this.CurrentPagination.TotalPage = result.totalPage;
                    ObservableCollection<ShowCheckSheetModel> dataSourceCollection = new ObservableCollection<ShowCheckSheetModel>();
                    // Row numbers come from the position within this page and start again on each
                    // page: a page of three rows is numbered 1, 2, 3.
                    for (var i = 0; i < result.list.Length; i++)
                    {
                        ShowCheckSheetModel model = new ShowCheckSheetModel(result.list[i], i+1);
                        dataSourceCollection.Add(model);
                    }
                    // A new collection replaces the whole list rather than adding to the existing
                    // one.
                    this.ShowList = dataSourceCollection;
                }
                else
                {
                    // On failure, or on success with a null result, ShowList keeps its previous
                    // rows; only the error status and the message change.
                    this.LoadingStatus = QuavoTor.Service.Pagination.LoadingStatusType.Error;
                    this.DialogService.ShowMessage(errorMsg, "提示");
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
                this.ExportMapping.Add(new KeyValuePair<string, Func<ShowCheckSheetModel, object>>("序号", (p) => p.SortIndex));
                this.ExportMapping.Add(new KeyValuePair<string, Func<ShowCheckSheetModel, object>>("流水号", (p) => p.ShowData907.serialNumber));
                this.ExportMapping.Add(new KeyValuePair<string, Func<ShowCheckSheetModel, object>>("费用类型", (p) => p.ShowData907.charingType));
                this.ExportMapping.Add(new KeyValuePair<string, Func<ShowCheckSheetModel, object>>("账单状态", (p) => p.OrderStatus.Value));
                this.ExportMapping.Add(new KeyValuePair<string, Func<ShowCheckSheetModel, object>>("帐单周期", (p) => p.ShowData907.cycleName));
                this.ExportMapping.Add(new KeyValuePair<string, Func<ShowCheckSheetModel, object>>("服务总金额", (p) => p.ShowData907.shouldReceiveTotalMoney));
                this.ExportMapping.Add(new KeyValuePair<string, Func<ShowCheckSheetModel, object>>("本次实付金额", (p) => p.ShowData907.currentRealReceiveMoney));
                this.ExportMapping.Add(new KeyValuePair<string, Func<ShowCheckSheetModel, object>>("累计实付总金额", (p) => p.ShowData907.realReceiveTotalMoney));
                this.ExportMapping.Add(new KeyValuePair<string, Func<ShowCheckSheetModel, object>>("欠款金额", (p) => p.ShowData907.currentDebtsMoney));
                this.ExportMapping.Add(new KeyValuePair<string, Func<ShowCheckSheetModel, object>>("核销时间", (p) => p.ShowData907.verificationTime));

            }

            // Returns a fixed name for the export.
            return "收费服务明细列表";

        }
    }
}

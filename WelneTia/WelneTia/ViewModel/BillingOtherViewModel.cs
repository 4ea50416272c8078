/*
 * Shows a paged list of "other fee" entries for one billing summary. OnInit copies the start date,
 * end date and summary type from a ShowBillsSummaryModel passed in DeliverContext.Info, and
 * OnLoaded starts loading through RefreshShowList. LoadDataForPagination sends those three values
 * with CurrentPagination to CheckSheetManager.GetBillingOther. A successful reply fills the
 * pagination totals and replaces ShowList with rows numbered from 1. A failure marks the load as
 * Error and shows the message. Row commands open an order service page or a fee detail page, and
 * ExportFieldMapping defines the export columns and title.
 */
using QuavoTor.ViewModel;
using QuavoTor.Model.Bindable;
using System;
using GalaSoft.MvvmLight.Command;
using QuavoTor.Service.Navigation;
using WelneTia.Model.Bindable;
using WelneTia.Logic.Manager;
using QuavoTor.Logic.Manager;
using System.Collections.Generic;
using WelneTia.Model.Contract;
using QuavoTor.Common;
using CefSharp;
using QuavoTor.Service.Diaglog;
using GalaSoft.MvvmLight;
using System.Collections.ObjectModel;

namespace WelneTia.ViewModel
{
    /// <summary>
    /// 其他费用查询
    /// </summary>
    public class BillingOtherViewModel : BaseDataGridViewModel<ShowBillsOtherModel>
    {
        private string _pageTitle;
        private RelayCommand _goBack;
        /// <summary>
        /// Filter values set only in OnInit and sent unchanged with every page request; they stay
        /// null if no ShowBillsSummaryModel was passed in.
        /// </summary>
        private string _summaryType;
        private string _startDate;
        private string _endDate;

        public BillingOtherViewModel()
        {

        }

        #region properties

        public string PageTitle
        {
            get
            {
                return _pageTitle;
            }
            set
            {
                // MvvmLight's Set stores the value and raises a change notification only when the
                // value actually differs.
                Set<string>(() => PageTitle, ref _pageTitle, value);
            }
        }

        /// <summary>
        /// 回退
        /// </summary>
        public RelayCommand GoBack
        {
            get
            {
                // Created on first read and cached, so every binding shares one command instance.
                return _goBack ?? (_goBack = new RelayCommand(() =>
                {
                    ViewModelLocator.Common.HomeInnerPageService.GoBack();
                }));
            }
        }

        private RelayCommand<Object> _jumpOrderServiceDetailCmd;
        public RelayCommand<Object> JumpOrderServiceDetailCmd
        {
            get
            {
                // The raw command parameter is forwarded as Info whatever its type, together with
                // this page's dialog service.
                return _jumpOrderServiceDetailCmd ?? (_jumpOrderServiceDetailCmd = new RelayCommand<Object>((obj) =>
              {
                  ViewModelLocator.Common.HomeInnerPageService.Navigate("BradanexOrderServicePage",
                      new DeliverModel()
                      {
                          Info = obj,
                          DiaLogService = DialogService
                      });
              }));
            }
        }

        private RelayCommand<Object> _jumpFeeServiceCmd;
        public RelayCommand<Object> JumpFeeServiceCmd
        {
            get
            {
                return _jumpFeeServiceCmd ?? (_jumpFeeServiceCmd = new RelayCommand<Object>((obj) =>
                 {
                     // Only a ShowBillsOtherModel parameter navigates; null or any other type does
                     // nothing.
                     if (obj != null && obj is ShowBillsOtherModel)
                     {
                         ShowBillsOtherModel data = obj as ShowBillsOtherModel;
                         DeliverCheckSheetModel model = new DeliverCheckSheetModel();
                         // The detail page receives the entry's relateId as its SerialNumber.
                         model.SerialNumber = data.ShowData.relateId;
                         model.DiaLogService = this.DialogService;
                         ViewModelLocator.Common.HomeInnerPageService.Navigate("BradanexFeesServiceDetailPage"
                             , model);
                     }
                 }));
            }
        }
        #endregion

        #region LifeCycle

        protected override void OnInit()
        {
            base.OnInit();
            // If Info is missing or of another type, the three filter fields keep their earlier
            // values.
            if (DeliverContext.Info != null && DeliverContext.Info is ShowBillsSummaryModel)
            {
                ShowBillsSummaryModel data = (ShowBillsSummaryModel)DeliverContext.Info;
                this._startDate = data.Bill.startDate;
                this._endDate = data.Bill.endDate;
                this._summaryType = data.Bill.summaryType;
            }
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            RefreshShowList();
        }

        protected override void LoadDataForPagination()
        {
            base.LoadDataForPagination();
            CheckSheetManager.GetBillingOther(this._summaryType, this._startDate, this._endDate, CurrentPagination, (isSucc, message, result) =>
            {
                if(isSucc)
                {
                    ObservableCollection<ShowBillsOtherModel> list = new ObservableCollection<ShowBillsOtherModel>();
                    this.CurrentPagination.TotalCount = result.totalResult;
                    this.CurrentPagination.TotalPage = result.totalPage;
                    // i + 1 gives a 1-based SortIndex that restarts with each response, e.g. the
                    // third entry of any page is numbered 3.
                    for (int i = 0, total = result.list.Length; i < total; i++)
                    {
                        list.Add(new ShowBillsOtherModel(result.list[i], i + 1));
                    }
                    // Replaces the whole collection rather than appending, so only the current
                    // page's rows are shown.
                    ShowList = list;
                }
                else
                {
                    // On failure ShowList is left untouched, so the previous rows stay visible
                    // under the error status.
                    LoadingStatus = QuavoTor.Service.Pagination.LoadingStatusType.Error;
                    DialogService.ShowMessage(message, "提示");
                }
            });
        }

        protected override string ExportFieldMapping()
        {
            base.ExportFieldMapping();
            // The mapping is built only while empty; later exports reuse it, so columns are not
            // added twice.
            if (ExportMapping.Count == 0)
            {
                // The order of these Add calls sets the column order of the export.
                ExportMapping.Add(new KeyValuePair<string, Func<ShowBillsOtherModel, object>>("序号"
                            , (p) => { return p.SortIndex; }));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowBillsOtherModel, object>>("费用编码"
                            , (p) => { return p.ShowData.relateId; }));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowBillsOtherModel, object>>("费用类型"
                            , (p) => { return p.ShowData.typeName; }));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowBillsOtherModel, object>>("结算状态"
                            , (p) => { return p.ShowData.statusName; }));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowBillsOtherModel, object>>("结算时间"
                            , (p) => { return p.ShowData.verifyTime; }));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowBillsOtherModel, object>>("开始日期"
                         , (p) => { return p.ShowData.startDate; }));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowBillsOtherModel, object>>("结束日期"
                         , (p) => { return p.ShowData.endDate; }));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowBillsOtherModel, object>>("应结总额"
                         , (p) => { return p.ShowData.shouldVerify; }));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowBillsOtherModel, object>>("实结金额"
                         , (p) => { return p.ShowData.realVerify; }));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowBillsOtherModel, object>>("费用产生时间"
                         , (p) => { return p.ShowData.inTime; }));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowBillsOtherModel, object>>("原因"
                         , (p) => { return p.ShowData.reason; }));
            }
            // The returned string is the export title.
            return "对账单-其他费用详情";
        }
        #endregion
    }
}

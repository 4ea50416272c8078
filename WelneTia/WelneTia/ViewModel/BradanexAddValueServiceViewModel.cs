/*
 * Backs a paged grid of service records that the user filters by serial number, service code,
 * service name and two drop-down selections drawn from common dictionaries. OnInit picks the first
 * entry of each drop-down list as the default selection. OnLoaded requests the first page, and
 * QueryCmd reloads through the base class's RefreshShowList. Each load sends the current filters
 * and pagination to CheckSheetManager.GetAddValueServiceCheckSheet, whose callback either replaces
 * ShowList and the page totals or marks the load as failed and shows the returned message.
 * ExportFieldMapping supplies the header and value selector for each export column.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using WelneTia.Model.Bindable;
using WelneTia.Model.Contract;
using WelneTia.Logic.Manager;
using QuavoTor.Common;
using System.Windows;
using System.Collections.ObjectModel;
using GalaSoft.MvvmLight;
using QuavoTor.Logic.Manager;
using Newtonsoft.Json;
using QuavoTor.ViewModel;

namespace WelneTia.ViewModel
{
    public class BradanexAddValueServiceViewModel : BaseDataGridViewModel<ShowAddValueServiceModel>
    {
        #region 属性

        public BradanexAddValueServiceViewModel()
        {
            PageTitle = "增值服务费账单明细";
        }

        private string _pageTitle;


        private RelayCommand _queryCmd;

        private RelayCommand _goBack;

        string _queryContent;

        ShowAddValueServiceModel _addValueServiceModel;

        /// <summary>
        /// Cached dictionary lists, null until the matching list property is first read.
        /// </summary>
        List<KeyValuePair<string, string>> _tNameServiceList;

        List<KeyValuePair<string, string>> _nameTypeList;

        /// <summary>
        /// Current drop-down selections, default(KeyValuePair) with a null Key until OnInit or the
        /// view assigns one.
        /// </summary>
        KeyValuePair<string, string> _nameType;

        KeyValuePair<string, string> _tNameService;

        public ShowAddValueServiceModel AddValueServiceModel
        {
            get { return _addValueServiceModel; }
            set { Set(() => AddValueServiceModel, ref _addValueServiceModel, value); }
        }


        /// <summary>
        /// 流水号
        /// </summary>
        string _serialNumber = "";

        /// <summary>
        /// 流水号
        /// </summary>
        public string SerialNumber
        {
            get { return _serialNumber; }
            set
            {
                // MvvmLight's Set stores the value and raises PropertyChanged only when it differs
                // from the stored one, which is the same pattern every property here follows.
                Set(() => SerialNumber, ref _serialNumber, value);
            }
        }


        /// <summary>
        /// 服务名称
        /// </summary>
        string _serviceName = "";

        /// <summary>
        /// 服务名称
        /// </summary>
        public string ServiceName
        {
            get { return _serviceName; }
            set
            {
                Set(() => ServiceName, ref _serviceName, value);
            }
        }

        /// <summary>
        /// 服务编码
        /// </summary>
        string _serviceCode = "";

        /// <summary>
        /// 服务编码
        /// </summary>
        public string ServiceCode
        {
            get { return _serviceCode; }
            set
            {
                Set(() => ServiceCode, ref _serviceCode, value);
            }
        }


        /// <summary>
        /// 服务类型下拉选择
        /// </summary>
        public KeyValuePair<string, string> TNameService
        {
            get { return _tNameService; }
            set
            {
                Set(() => TNameService, ref _tNameService, value);
            }
        }


        /// <summary>
        /// 服务分类下拉选择
        /// </summary>
        public KeyValuePair<string, string> NameType
        {
            get { return _nameType; }
            set
            {
                Set(() => NameType, ref _nameType, value);
            }
        }

        /// <summary>
        /// 服务类型
        /// </summary>
        public List<KeyValuePair<string, string>> TNameServiceList
        {
            get
            {
                // Fetched on first read from the common dictionary under the key shown and reused
                // afterwards; if the fetch returns null the field stays null, so the lookup
                // repeats on the next read.
                if (_tNameServiceList == null)
                    _tNameServiceList = BaseManager.GetCommonDict("tNameService");
                return _tNameServiceList;
            }
        }


        /// <summary>
        /// 服务分类
        /// </summary>
        public List<KeyValuePair<string, string>> NameTypeList
        {
            get
            {
                if (_nameTypeList == null)
                    _nameTypeList = BaseManager.GetCommonDict("NameType");
                return _nameTypeList;
            }
        }


        public string PageTitle
        {
            get { return _pageTitle; }
            set { Set(() => PageTitle, ref _pageTitle, value); }
        }
        /// <summary>
        /// 返回首页面
        /// </summary>
        public RelayCommand GoBack
        {
            get
            {
                // The command is built once and cached, so every binding gets the same instance,
                // and its action only delegates to HomeInnerPageService.GoBack.
                return _goBack ?? (_goBack = new RelayCommand(() =>
                {
                    ViewModelLocator.Common.HomeInnerPageService.GoBack();
                }));
            }
        }
        /// <summary>
        /// 搜索
        /// </summary>
        public RelayCommand QueryCmd
        {
            get
            {
                return _queryCmd ?? (_queryCmd = new RelayCommand(() =>
                {
                    // Reloads through the base class instead of calling LoadDataForPagination
                    // directly.
                    this.RefreshShowList();
                }));
            }
        }

        public string QueryContent
        {
            get { return _queryContent; }
            set { Set(() => QueryContent, ref _queryContent, value); }
        }

        #endregion

        #region 方法
        protected override void OnInit()
        {
            base.OnInit();
            // Reading TNameServiceList here triggers the dictionary fetch if it is not cached yet;
            // FirstOrDefault on an empty list yields a pair with a null Key, and that null is what
            // LoadDataForPagination later sends as the filter. Calling Set on the field raises the
            // change notification so the bound drop-down shows the default.
            Set(() => TNameService, ref _tNameService, TNameServiceList.FirstOrDefault());
            Set(() => NameType, ref _nameType, NameTypeList.FirstOrDefault());
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            // The first page is requested as soon as the view has loaded, with whatever filters
            // are set at that moment.
            LoadDataForPagination();
        }


        protected override void LoadDataForPagination()
        {
            base.LoadDataForPagination();
            // The three text filters start as empty strings, only the Key of each drop-down
            // selection is sent, and ServiceCode comes before ServiceName in the argument list.
            CheckSheetManager.GetAddValueServiceCheckSheet(SerialNumber, ServiceCode, ServiceName, TNameService.Key, NameType.Key,
                this.CurrentPagination, (isSucc, message, result) =>
                {
                    if (isSucc)
                    {

                        // Page totals come from the response, not from the number of rows
                        // received.
                        this.CurrentPagination.TotalCount = result.totalCount;
                        this.CurrentPagination.TotalPage = result.totalPage;

                        ObservableCollection<ShowAddValueServiceModel> dataList =
                            new ObservableCollection<ShowAddValueServiceModel>();
                        // Each row gets its position counted from 1 within this response, so a
                        // list of three records gives 1, 2 and 3, and numbering restarts at 1 on
                        // every load.
                        for (int i = 0, size = result.list.Length; i < size; i++)
                        {
                            dataList.Add(new ShowAddValueServiceModel(result.list[i], i + 1));
                        }
                        // A new collection replaces ShowList as a whole, dropping the previous
                        // page's rows.
                        this.ShowList = dataList;
                    }
                    else
                    {
                        // On failure ShowList and the page totals keep their previous values, and
                        // only the status and a message dialog change.
                        this.LoadingStatus = QuavoTor.Service.Pagination.LoadingStatusType.Error;
                        this.DialogService.ShowMessage(message, "提示");
                    }
                });
        }

        protected override string ExportFieldMapping()
        {
            base.ExportFieldMapping();
            // The guard stops columns being appended a second time if ExportMapping still holds
            // entries from an earlier call.
            if (ExportMapping.Count == 0)
            {
                // Each pair is a column header and a selector applied to one row: the first column
                // reads SortIndex and the rest read fields of ShowData.
                ExportMapping.Add(new KeyValuePair<string, Func<ShowAddValueServiceModel, object>>("序号", p => p.SortIndex));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowAddValueServiceModel, object>>("流水号", p => p.ShowData.serialNumber));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowAddValueServiceModel, object>>("经销商名称", p => p.ShowData.dealerName));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowAddValueServiceModel, object>>("经销商编码", p => p.ShowData.dealerCode));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowAddValueServiceModel, object>>("账单周期", p => p.ShowData.cycleName));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowAddValueServiceModel, object>>("服务类型", p => p.ShowData.tName));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowAddValueServiceModel, object>>("服务分类", p => p.ShowData.name));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowAddValueServiceModel, object>>("服务编码", p => p.ShowData.serviceCode));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowAddValueServiceModel, object>>("服务名称", p => p.ShowData.serviceName));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowAddValueServiceModel, object>>("开始时间", p => p.ShowData.serviceStartTime));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowAddValueServiceModel, object>>("结束时间", p => p.ShowData.serviceEndTime));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowAddValueServiceModel, object>>("应付金额", p => p.ShowData.orderMoney));
            }
            // The same string is returned on every call, whether or not mappings were added.
            return " 增值服务费账单明细列表";
        }


        #endregion

    }
}

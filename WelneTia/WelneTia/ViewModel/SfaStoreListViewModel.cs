/*
 * Shows a paged, filterable store list from SfaSrManager.QueryStoreList. The user can bind the
 * selected stores to a chosen ShowSrModel or remove their binding. Both commands collect the
 * selected store codes first and stop with a message when there are none. Binding then opens a
 * picker page; unbinding asks for confirmation. Their server callbacks share OnOperated, which
 * reloads on success and shows either the success text or the server message. ExportFieldMapping
 * fills the export columns once and returns the export title.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using WelneTia.Model.Contract;
using QuavoTor.Common.Utility;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Bindable;
using QuavoTor.Service.Diaglog;
using QuavoTor.Service.Pagination;
using QuavoTor.ViewModel;

namespace WelneTia.ViewModel
{
    /// <summary>
    /// 拜访门店：查询门店及其绑定的业代，把所选门店绑定到业代或解除绑定
    /// </summary>
    public class SfaStoreListViewModel : BaseDataGridViewModel<ShowStoreModel>
    {
        private ShowStoreFilterModel _showFilter;

        public SfaStoreListViewModel()
        {
            if (IsInDesignModeStatic) { }
        }

        public ShowStoreFilterModel ShowFilter
        {
            // Created lazily so bindings and QueryStoreList get a filter object even if none was
            // assigned.
            get { return _showFilter ?? (_showFilter = new ShowStoreFilterModel()); }
            set { Set(() => ShowFilter, ref _showFilter, value); }
        }

        /// <summary>
        /// 门店来源（线上/线下）
        /// </summary>
        public List<KeyValuePair<string, string>> SourceChannelList { get; private set; }

        /// <summary>
        /// 线下门店类型
        /// </summary>
        public List<KeyValuePair<string, string>> SalerTypeList { get; private set; }

        public List<Channel> ChannelList { get; private set; }

        private RelayCommand _queryCmd;
        public RelayCommand QueryCmd
        {
            get { return _queryCmd ?? (_queryCmd = new RelayCommand(RefreshShowList)); }
        }

        private RelayCommand _bindCmd;
        /// <summary>
        /// 选择一个业代，把所选门店绑定给他
        /// </summary>
        public RelayCommand BindCmd
        {
            get
            {
                return _bindCmd ?? (_bindCmd = new RelayCommand(() =>
                {
                    // Codes are taken before the dialog opens, so selection changes made while it
                    // is open do not affect what is bound.
                    var storeCodes = SelectedStoreCodes();
                    if (storeCodes.Length == 0)
                    {
                        DialogService.ShowMessage("请选择要绑定的门店", "提示");
                        return;
                    }
                    var deliver = new DeliverPostBackModel { DiaLogService = DialogService };
                    // Binding runs only when the dialog returns true and the picker left a
                    // ShowSrModel in BackInfo; any other outcome is ignored without a message.
                    DialogService.ShowPopPage("SelectSrListPage", DialogType.OkCancle, deliver, true, "确定", "取消", true).ContinueWith(t =>
                    {
                        if (t.Result && deliver.BackInfo is ShowSrModel)
                        {
                            // Uses the picked record's SfaSrData.id together with the store codes
                            // collected above.
                            SfaSrManager.BindStoresToSr((deliver.BackInfo as ShowSrModel).SfaSrData.id, storeCodes, OnOperated("绑定成功"));
                        }
                    });
                }));
            }
        }

        private RelayCommand _unbindCmd;
        /// <summary>
        /// 解除所选门店的业代绑定
        /// </summary>
        public RelayCommand UnbindCmd
        {
            get
            {
                return _unbindCmd ?? (_unbindCmd = new RelayCommand(() =>
                {
                    var storeCodes = SelectedStoreCodes();
                    if (storeCodes.Length == 0)
                    {
                        DialogService.ShowMessage("请选择要解绑的门店", "提示");
                        return;
                    }
                    // Only a true result from the confirmation sends the unbind request.
                    DialogService.ShowMessageOkCancel("是否确认解除所选门店的业代绑定？", "提示", "确认", "取消").ContinueWith(t =>
                    {
                        if (t.Result)
                        {
                            SfaSrManager.CancelStoreBind(storeCodes, OnOperated("解绑成功"));
                        }
                    });
                }));
            }
        }

        protected override void OnInit()
        {
            base.OnInit();
            // Dictionary lists for the filter drop-downs, read once per init.
            SourceChannelList = BaseManager.GetCommonDict("offline");
            SalerTypeList = BaseManager.GetCommonDict("offlineSalerType");
            // A null global channel list becomes an empty list, so bindings receive a list.
            ChannelList = BaseManager.ChannelList ?? new List<Channel>();
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            // Calls the loader directly with the current filter and pagination.
            LoadDataForPagination();
        }

        protected override string ExportFieldMapping()
        {
            base.ExportFieldMapping();
            // Columns are added only while the mapping is empty, so repeated exports do not
            // duplicate them.
            if (ExportMapping.Count == 0)
            {
                ExportMapping.Add(new KeyValuePair<string, Func<ShowStoreModel, object>>("序号", p => p.SortIndex));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowStoreModel, object>>("门店编码", p => p.sfaStore.storeCode));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowStoreModel, object>>("门店名称", p => p.sfaStore.storeName));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowStoreModel, object>>("店主", p => p.sfaStore.salerName));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowStoreModel, object>>("手机号", p => p.sfaStore.storeMobile));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowStoreModel, object>>("渠道", p => p.sfaStore.priceTypeName));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowStoreModel, object>>("省", p => p.sfaStore.province));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowStoreModel, object>>("市", p => p.sfaStore.city));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowStoreModel, object>>("区县", p => p.sfaStore.county));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowStoreModel, object>>("地址", p => p.sfaStore.address));
                // The source column exports the display value of the OfflineType pair.
                ExportMapping.Add(new KeyValuePair<string, Func<ShowStoreModel, object>>("门店来源", p => p.OfflineType.Value));
                ExportMapping.Add(new KeyValuePair<string, Func<ShowStoreModel, object>>("绑定业代", p => p.sfaStore.bindSrName));
            }
            return "拜访门店列表";
        }

        protected override void LoadDataForPagination()
        {
            base.LoadDataForPagination();
            // Filter and pagination are sent as they are; the response supplies the total rows and
            // pages.
            SfaSrManager.QueryStoreList(ShowFilter, CurrentPagination, (isSuc, errMsg, data) =>
            {
                // A fresh list is assigned in both branches, so a failed query clears the grid
                // instead of leaving old rows.
                var list = new ObservableCollection<ShowStoreModel>();
                if (isSuc)
                {
                    CurrentPagination.TotalCount = data.totalRows;
                    CurrentPagination.TotalPage = data.totalPages;
                    // When data.data is null the bound falls to 0 and no rows are added. Numbering
                    // restarts at 1 for each page, so a page of 20 rows is numbered 1 to 20.
                    for (int i = 0; i < (data.data?.Length ?? 0); i++)
                    {
                        list.Add(new ShowStoreModel(data.data[i], i + 1));
                    }
                }
                else
                {
                    LoadingStatus = LoadingStatusType.Error;
                    DialogService.ShowMessage(errMsg, "提示");
                }
                ShowList = list;
            });
        }

        private string[] SelectedStoreCodes()
        {
            // Maps the selected rows to their storeCode, in list order.
            return GetSelectedList(true, true).Select(p => p.sfaStore.storeCode).ToArray();
        }

        /// <summary>
        /// Builds the shared completion callback. succMsg is shown on success and the server's
        /// errMsg on failure.
        /// </summary>
        private Action<bool, string, object> OnOperated(string succMsg)
        {
            // Dispatches the handling through CommonHelper.InvokeOnUI, so the reload and the
            // message run there.
            return (isSuc, errMsg, data) => CommonHelper.InvokeOnUI(() =>
            {
                if (isSuc)
                {
                    RefreshShowList();
                }
                DialogService.ShowMessage(isSuc ? succMsg : errMsg, "提示");
            });
        }
    }
}

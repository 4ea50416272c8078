/*
 * Base view model for paged list pages. Subclasses override LoadDataForPagination to fetch a page
 * and assign ShowList. The ShowList setter then updates LoadingStatus and moves change tracking
 * from the old list to the new one. Tracking follows both collection changes and each row's
 * PropertyChanged, turning IsSelected changes into OnSelectedChanged and SortIndex changes into
 * ReSortIndex. Select-all, print and export work on visible rows. Export first fills the title and
 * column mapping through ExportFieldMapping, then passes the rows to the export service.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using QuavoTor.Model.Bindable;
using QuavoTor.Service.Pagination;
using WelneTia.Service.Export;

namespace QuavoTor.ViewModel
{
    /// <summary>
    /// 列表页面视图模型基类：分页加载、行选择、保存与还原修改、打印和导出
    /// </summary>
    public class BaseDataGridViewModel<T> : BaseViewModel where T : BaseDataGridModel
    {
        private ObservableCollection<T> _showList = new ObservableCollection<T>();
        private PaginationParam _currentPagination = new PaginationParam();
        /// <summary>
        /// Starts as Loading, so the page shows loading until the first list is assigned.
        /// </summary>
        private LoadingStatusType _loadingStatus = LoadingStatusType.Loading;
        private bool _isSelectedAll;

        /// <summary>
        /// 列表数据；赋值后加载状态变为已加载（无数据时为LoadedAndNoOne）
        /// </summary>
        public ObservableCollection<T> ShowList
        {
            get { return _showList; }
            set
            {
                // Handlers are detached from the old list and its rows before the swap and
                // attached to the new ones after it. Rows that were replaced no longer trigger
                // selection or sort callbacks.
                Watch(_showList, false);
                Set(() => ShowList, ref _showList, value);
                Watch(_showList, true);
                LoadingStatus = _showList == null || _showList.Count == 0 ? LoadingStatusType.LoadedAndNoOne : LoadingStatusType.Loaded;
            }
        }

        /// <summary>
        /// 当前分页
        /// </summary>
        public PaginationParam CurrentPagination
        {
            get { return _currentPagination; }
            set { Set(() => CurrentPagination, ref _currentPagination, value); }
        }

        public LoadingStatusType LoadingStatus
        {
            get { return _loadingStatus; }
            set { Set(() => LoadingStatus, ref _loadingStatus, value); }
        }

        /// <summary>
        /// 导出列：列名与取值，由ExportFieldMapping填充
        /// </summary>
        public List<KeyValuePair<string, Func<T, object>>> ExportMapping { get; } = new List<KeyValuePair<string, Func<T, object>>>();

        /// <summary>
        /// 列表中有未保存的修改
        /// </summary>
        public bool DataChanged { get; set; }

        /// <summary>
        /// 全选：选中或取消所有显示的行
        /// </summary>
        public bool IsSelectedAll
        {
            get { return _isSelectedAll; }
            set
            {
                Set(() => IsSelectedAll, ref _isSelectedAll, value);
                // Only visible rows change; hidden rows keep their current selection.
                foreach (var item in ShowList?.Where(p => p.Visible) ?? new List<T>())
                {
                    item.IsSelected = value;
                }
            }
        }

        #region Commands

        private RelayCommand _paginationCmd;
        /// <summary>
        /// 翻页（分页控件改变页码后执行）
        /// </summary>
        public RelayCommand PaginationCmd
        {
            // Each command is created on first access and then reused.
            get { return _paginationCmd ?? (_paginationCmd = new RelayCommand(LoadDataForPagination)); }
        }

        private RelayCommand _saveChangesCmd;
        public RelayCommand SaveChangesCmd
        {
            get { return _saveChangesCmd ?? (_saveChangesCmd = new RelayCommand(OnSaveChanges)); }
        }

        private RelayCommand _resetDataCmd;
        public RelayCommand ResetDataCmd
        {
            get { return _resetDataCmd ?? (_resetDataCmd = new RelayCommand(OnResetData)); }
        }

        private RelayCommand _printShowListCmd;
        /// <summary>
        /// 打印选中的行
        /// </summary>
        public RelayCommand PrintShowListCmd
        {
            // Prints rows that are both selected and visible; hidden selected rows are left out.
            get { return _printShowListCmd ?? (_printShowListCmd = new RelayCommand(() => PrintShowList(GetSelectedList(true, true)))); }
        }

        private RelayCommand _exportAllCmd;
        /// <summary>
        /// 导出为Excel，文件保存到用户选择的位置
        /// </summary>
        public RelayCommand ExportAllCmd
        {
            get
            {
                return _exportAllCmd ?? (_exportAllCmd = new RelayCommand(() =>
                {
                    // Copies the page size and totals into a fresh PaginationParam, leaving its
                    // page number at the default. The result list starts empty for
                    // GetExportAllList to fill.
                    var pagination = new PaginationParam { PageCount = CurrentPagination.PageCount, TotalCount = CurrentPagination.TotalCount, TotalPage = CurrentPagination.TotalPage };
                    GetExportAllList(new List<T>(), new WebDataExportService<T>(DialogService), pagination);
                }));
            }
        }

        #endregion

        /// <summary>
        /// 从第一页重新加载
        /// </summary>
        public void RefreshShowList()
        {
            // The page number is reset first, so the reload always starts at page 1 whatever page
            // was showing.
            CurrentPagination.PageNumber = 1;
            LoadDataForPagination();
        }

        /// <summary>
        /// 选中状态与显示状态符合的行
        /// </summary>
        public IList<T> GetSelectedList(bool isSelected, bool isVisible)
        {
            // Both flags must match exactly. For example, (true, true) gives selected visible
            // rows, and (false, true) gives unselected visible rows.
            return ShowList == null ? new List<T>() : ShowList.Where(p => p.IsSelected == isSelected && p.Visible == isVisible).ToList();
        }

        /// <summary>
        /// 加载当前页；子类先调用基类，再请求数据并给ShowList赋值
        /// </summary>
        protected virtual void LoadDataForPagination()
        {
            // If an override never assigns ShowList afterwards, the status stays Loading.
            LoadingStatus = LoadingStatusType.Loading;
        }

        /// <summary>
        /// 填充ExportMapping，返回导出文件的标题
        /// </summary>
        protected virtual string ExportFieldMapping()
        {
            return string.Empty;
        }

        /// <summary>
        /// 保存修改过的行
        /// </summary>
        protected virtual void OnSaveChanges()
        {
        }

        /// <summary>
        /// 还原修改过的行
        /// </summary>
        protected virtual void OnResetData()
        {
            // ToList copies the changed rows first, so ResetData can change DataChanged without
            // disturbing the loop.
            foreach (var item in ShowList?.Where(p => p.DataChanged).ToList() ?? new List<T>())
            {
                item.ResetData();
            }
        }

        protected virtual void PrintShowList(IList<T> printList)
        {
        }

        /// <summary>
        /// 取得要导出的数据交给导出服务；默认导出已加载的行
        /// </summary>
        protected virtual void GetExportAllList(List<T> result, WebDataExportService<T> service, PaginationParam pagination)
        {
            // ExportFieldMapping runs first, so ExportMapping is filled before completion. The
            // default exports only the visible rows already loaded and reports progress as
            // complete at once.
            var title = ExportFieldMapping();
            result.AddRange(ShowList?.Where(p => p.Visible) ?? new List<T>());
            service.UpdateProgress(100);
            service.OnComplated(result, ExportMapping, title);
        }

        /// <summary>
        /// 行的序号被改为targetIndex
        /// </summary>
        protected virtual void ReSortIndex(object sender, int targetIndex)
        {
        }

        /// <summary>
        /// 行的选中状态改变
        /// </summary>
        protected virtual void OnSelectedChanged(BaseDataGridModel data)
        {
        }

        private void Watch(ObservableCollection<T> list, bool on)
        {
            if (list == null)
                return;
            // Removing before adding leaves exactly one handler, even if the list was already
            // watched.
            list.CollectionChanged -= ShowList_CollectionChanged;
            if (on)
                list.CollectionChanged += ShowList_CollectionChanged;
            foreach (var item in list)
            {
                WatchRow(item, on);
            }
        }

        private void WatchRow(BaseDataGridModel row, bool on)
        {
            if (row == null)
                return;
            // Uses the same remove-then-add step per row, so a row present in both the old and new
            // lists ends up with one handler.
            row.PropertyChanged -= Row_PropertyChanged;
            if (on)
                row.PropertyChanged += Row_PropertyChanged;
        }

        private void ShowList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Removed rows lose their handler and added rows gain one. A null item list, as in a
            // Reset, is treated as empty.
            foreach (BaseDataGridModel item in e.OldItems ?? new List<T>())
                WatchRow(item, false);
            foreach (BaseDataGridModel item in e.NewItems ?? new List<T>())
                WatchRow(item, true);
        }

        private void Row_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Property names are matched as plain strings, and the new sort index is read back
            // from the row that raised the event.
            if (e.PropertyName == "IsSelected")
                OnSelectedChanged(sender as BaseDataGridModel);
            else if (e.PropertyName == "SortIndex")
                ReSortIndex(sender, (sender as BaseDataGridModel).SortIndex);
        }
    }
}

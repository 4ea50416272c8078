/*
 * Shared base for dealer-style grids whose rows are ShowStoreModel. A subclass loads every row in
 * one request and passes the result to ShowRows, which numbers the rows from 1 and filters them by
 * QueryName. Filtering only toggles each row's Visible flag and recounts the pagination totals, so
 * typing in QueryName filters the rows already loaded and sends no request. SubmitChannelChanges
 * sends each changed row through the subclass's submit delegate and reloads once every callback
 * has returned.
 */
using System;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using WelneTia.Model.Bindable;
using QuavoTor.Global.Extension;
using QuavoTor.Model.Contract;
using QuavoTor.Service.Pagination;
using QuavoTor.ViewModel;

namespace WelneTia.ViewModel
{
    /// <summary>
    /// 分销商、平台分销终端、合同司机列表共用：一次取全部，按名称或手机号在已取得的列表里筛选；改过渠道（价格类型）的行逐个提交
    /// </summary>
    public abstract class DealerListViewModel : BaseDataGridViewModel<ShowStoreModel>
    {
        private string _queryName = string.Empty;
        private RelayCommand _queryCmd;

        /// <summary>
        /// 名称或手机号，在已取得的列表里筛选
        /// </summary>
        public string QueryName
        {
            get { return _queryName; }
            set
            {
                Set(() => QueryName, ref _queryName, value);
                // Each change to the text filters again right away, over the rows already loaded.
                QueryByCondition();
            }
        }

        public RelayCommand QueryCmd
        {
            // The query button calls RefreshShowList instead of filtering locally.
            get { return _queryCmd ?? (_queryCmd = new RelayCommand(RefreshShowList)); }
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            RefreshShowList();
        }

        /// <summary>
        /// 取得的列表替换显示的行并按名称筛选；失败时提示
        /// </summary>
        protected void ShowRows<TInfo>(bool isSuc, R_List<TInfo> result, string msg, Func<TInfo, int, ShowStoreModel> toRow)
        {
            if (isSuc)
            {
                int sortIndex = 0;
                // sortIndex is incremented before use, so rows are numbered 1, 2, 3 and so on. If
                // result or its data is null, the null-conditional chain sets ShowList to null,
                // and QueryByCondition then returns without doing anything.
                ShowList = result?.data?.Select(d => toRow(d, ++sortIndex)).ToObservableCollection();
                QueryByCondition();
            }
            else
            {
                LoadingStatus = LoadingStatusType.Error;
                DialogService.ShowMessage(msg, "提示");
            }
        }

        /// <summary>
        /// 名称或手机号是否符合：比分销商的名称、昵称、手机号
        /// </summary>
        protected virtual bool Matches(ShowStoreModel s)
        {
            // A null name, nickname or mobile counts as no match, so a row matches when any one of
            // the three contains the text. Distributor itself must not be null.
            return (s.Distributor.dealerName?.Contains(QueryName) ?? false)
                || (s.Distributor.nickName?.Contains(QueryName) ?? false)
                || (s.Distributor.mobile?.Contains(QueryName) ?? false);
        }

        /// <summary>
        /// 改过渠道的行逐个提交，都应答后重新加载
        /// </summary>
        protected void SubmitChannelChanges(Action<ShowStoreModel, Action<bool, object, string>> submit)
        {
            // Only rows flagged DataChanged that also have a channel chosen are sent; with none,
            // nothing is sent and no reload happens.
            var changed = ShowList?.Where(s => s.DataChanged && s.BelongChannel != null).ToList();
            if (changed == null || changed.Count == 0)
            {
                return;
            }
            int left = changed.Count;
            foreach (var row in changed)
            {
                submit(row, (result, data, msg) =>
                {
                    if (!result)
                    {
                        DialogService.ShowMessage(msg, "提示");
                    }
                    // The counter is decremented atomically because callbacks may arrive on
                    // different threads. Failures are counted too, so with 3 rows the reload runs
                    // once, after the third reply, whatever the outcomes.
                    if (System.Threading.Interlocked.Decrement(ref left) == 0)
                    {
                        RefreshShowList();
                    }
                });
            }
        }

        private void QueryByCondition()
        {
            if (ShowList == null)
            {
                return;
            }
            foreach (var s in ShowList)
            {
                // An empty query shows every row.
                s.Visible = string.IsNullOrEmpty(QueryName) || Matches(s);
            }
            // TotalCount is every loaded row and VisibleCount is only the rows that pass the
            // filter.
            CurrentPagination.TotalCount = ShowList.Count;
            CurrentPagination.VisibleCount = ShowList.Count(s => s.Visible);
        }
    }
}

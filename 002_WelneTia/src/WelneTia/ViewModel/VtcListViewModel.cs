using System.Linq;
using GalaSoft.MvvmLight.Command;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using QuavoTor.Global.Extension;
using QuavoTor.Service.Pagination;
using QuavoTor.ViewModel;

namespace WelneTia.ViewModel
{
    /// <summary>
    /// 平台分销的终端（微淘初）列表
    /// </summary>
    public class VtcListViewModel : BaseDataGridViewModel<ShowStoreModel>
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
                QueryByCondition();
            }
        }

        public RelayCommand QueryCmd
        {
            get { return _queryCmd ?? (_queryCmd = new RelayCommand(RefreshShowList)); }
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            RefreshShowList();
        }

        protected override void LoadDataForPagination()
        {
            base.LoadDataForPagination();
            SalesChannelManager.GetVctList((isSuc, result, msg) =>
            {
                if (isSuc)
                {
                    int sortIndex = 0;
                    ShowList = result?.data?.Select(d => new ShowStoreModel(d, ++sortIndex, null)).ToObservableCollection();
                    QueryByCondition();
                }
                else
                {
                    LoadingStatus = LoadingStatusType.Error;
                    DialogService.ShowMessage(msg, "提示");
                }
            });
        }

        private void QueryByCondition()
        {
            if (ShowList == null)
            {
                return;
            }
            foreach (var s in ShowList)
            {
                s.Visible = string.IsNullOrEmpty(QueryName)
                    || (s.Distributor.dealerName?.Contains(QueryName) ?? false)
                    || (s.Distributor.nickName?.Contains(QueryName) ?? false)
                    || (s.Distributor.mobile?.Contains(QueryName) ?? false);
            }
            CurrentPagination.TotalCount = ShowList.Count;
            CurrentPagination.VisibleCount = ShowList.Count(s => s.Visible);
        }
    }
}

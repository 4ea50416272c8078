using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using WelneTia.Model.Contract;
using QuavoTor.Global.Extension;
using QuavoTor.Service.Pagination;
using QuavoTor.ViewModel;

namespace WelneTia.ViewModel
{
    /// <summary>
    /// 合同司机（代卖商）列表：改其渠道（价格类型）
    /// </summary>
    public class ContractDriverListViewModel : BaseDataGridViewModel<ShowStoreModel>
    {
        private List<Channel> _channelList;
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

        /// <summary>
        /// 先取代卖渠道，再取合同司机
        /// </summary>
        protected override void LoadDataForPagination()
        {
            base.LoadDataForPagination();
            SalesChannelManager.GetDstOrCodChannelList("cod", (ok, channels, channelMsg) =>
            {
                _channelList = channels?.data?.ToList();
                SalesChannelManager.GetContractDriverList((isSuc, result, msg) =>
                {
                    if (isSuc)
                    {
                        int sortIndex = 0;
                        ShowList = result?.data?.Select(d => new ShowStoreModel(d, ++sortIndex, _channelList)).ToObservableCollection();
                        QueryByCondition();
                    }
                    else
                    {
                        LoadingStatus = LoadingStatusType.Error;
                        DialogService.ShowMessage(msg, "提示");
                    }
                });
            });
        }

        /// <summary>
        /// 改过渠道的司机逐个提交，都应答后重新加载
        /// </summary>
        protected override void OnSaveChanges()
        {
            var changed = ShowList?.Where(s => s.DataChanged && s.BelongChannel != null).ToList();
            if (changed == null || changed.Count == 0)
            {
                return;
            }
            int left = changed.Count;
            foreach (var driver in changed)
            {
                SalesChannelManager.UpdateDistributorPriceType(driver.GetContractDriverModel(), null, (result, data, msg) =>
                {
                    if (!result)
                    {
                        DialogService.ShowMessage(msg, "提示");
                    }
                    if (System.Threading.Interlocked.Decrement(ref left) == 0)
                    {
                        RefreshShowList();
                    }
                });
            }
        }

        /// <summary>
        /// 司机行没有门店资料可还原，重新加载
        /// </summary>
        protected override void OnResetData()
        {
            RefreshShowList();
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
                    || (s.ContractDriver.nickName?.Contains(QueryName) ?? false)
                    || (s.ContractDriver.mobile?.Contains(QueryName) ?? false);
            }
            CurrentPagination.TotalCount = ShowList.Count;
            CurrentPagination.VisibleCount = ShowList.Count(s => s.Visible);
        }
    }
}

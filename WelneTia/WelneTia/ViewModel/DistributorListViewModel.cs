/*
 * Lists distributors so their channel (price type) can be changed, and opens a distributor's
 * business statistics page. Loading runs two requests in sequence: first the distribution channel
 * list, then the distributor list. Rows are built from both and handed to the base ShowRows.
 * Saving sends each changed row through UpdateDistributorPriceType by way of the base
 * SubmitChannelChanges.
 */
using System.Linq;
using GalaSoft.MvvmLight.Command;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using QuavoTor.Model.Bindable;

namespace WelneTia.ViewModel
{
    /// <summary>
    /// 分销商列表：改分销商的渠道（价格类型），查看其经营统计
    /// </summary>
    public class DistributorListViewModel : DealerListViewModel
    {
        private RelayCommand<ShowStoreModel> _jumpStatisticsCmd;

        public RelayCommand<ShowStoreModel> JumpStatisticsCmd
        {
            get
            {
                return _jumpStatisticsCmd ?? (_jumpStatisticsCmd = new RelayCommand<ShowStoreModel>(store =>
                {
                    // The row itself is passed as Info, so the statistics page receives the
                    // distributor that was clicked.
                    ViewModelLocator.Common.HomeInnerPageService.Navigate("DstBusinessStatisticsPage", new DeliverModel
                    {
                        Info = store,
                        DiaLogService = DialogService
                    });
                }));
            }
        }

        /// <summary>
        /// 先取分销渠道，再取分销商
        /// </summary>
        protected override void LoadDataForPagination()
        {
            base.LoadDataForPagination();
            // The distributor request starts only after the channel request returns. If the
            // channel request fails, channelList is null and every row is built without channel
            // options.
            SalesChannelManager.GetDstOrCodChannelList("dst", (ok, channels, channelMsg) =>
            {
                var channelList = channels?.data?.ToList();
                SalesChannelManager.GetDistributorList((isSuc, result, msg) => ShowRows(isSuc, result, msg, (d, sortIndex) => new ShowStoreModel(d, sortIndex, channelList)));
            });
        }

        protected override void OnSaveChanges()
        {
            // Each changed row is converted to its distributor model and submitted; done is the
            // base class callback that counts replies.
            SubmitChannelChanges((store, done) => SalesChannelManager.UpdateDistributorPriceType(null, store.GetDistributorModel(), done));
        }

        /// <summary>
        /// 分销商行没有门店资料可还原，重新加载
        /// </summary>
        protected override void OnResetData()
        {
            // Reset discards unsaved channel edits by reloading every row.
            RefreshShowList();
        }
    }
}

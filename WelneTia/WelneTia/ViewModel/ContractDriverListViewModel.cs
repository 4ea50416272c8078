/*
 * Lists contract drivers and lets their price channel be changed, reusing the dealer list flow.
 * Loading fetches the channel options before the drivers; saving submits each changed driver;
 * resetting reloads the list; filtering matches on name or mobile.
 */
using System.Linq;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;

namespace WelneTia.ViewModel
{
    /// <summary>
    /// 合同司机（代卖商）列表：改其渠道（价格类型）
    /// </summary>
    public class ContractDriverListViewModel : DealerListViewModel
    {
        /// <summary>
        /// 先取代卖渠道，再取合同司机
        /// </summary>
        protected override void LoadDataForPagination()
        {
            base.LoadDataForPagination();
            // Channels are loaded first so every driver row can be built with the channel list. If
            // the channel call returns no data, the list passed to the rows is null.
            SalesChannelManager.GetDstOrCodChannelList("cod", (ok, channels, channelMsg) =>
            {
                var channelList = channels?.data?.ToList();
                SalesChannelManager.GetContractDriverList((isSuc, result, msg) => ShowRows(isSuc, result, msg, (d, sortIndex) => new ShowStoreModel(d, sortIndex, channelList)));
            });
        }

        protected override void OnSaveChanges()
        {
            // Each changed driver is converted back to a contract driver model and sent as a
            // price-type update, and done is passed along as the callback.
            SubmitChannelChanges((driver, done) => SalesChannelManager.UpdateDistributorPriceType(driver.GetContractDriverModel(), null, done));
        }

        /// <summary>
        /// 司机行没有门店资料可还原，重新加载
        /// </summary>
        protected override void OnResetData()
        {
            RefreshShowList();
        }

        protected override bool Matches(ShowStoreModel s)
        {
            // A null nickname or mobile counts as no match for that field.
            return (s.ContractDriver.nickName?.Contains(QueryName) ?? false)
                || (s.ContractDriver.mobile?.Contains(QueryName) ?? false);
        }
    }
}

/*
 * Exercises store, sales-channel and distributor work through StoreManager, SalesChannelManager
 * and EmployeeManager, against a DataStandIn backend seeded with one store, two regions and two
 * channels. Start also points the static BaseManager.Url_Upload at that backend, and
 * ProductsShelfTests reuses it. The constructor writes two BaseManager.CommonDicts entries, which
 * are static and rewritten for each test instance. The edit tests switch a channel and then switch
 * it back, to show that DataChanged compares against the loaded value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;
using QuavoTor.Service.Pagination;
using WelneTia.Logic.ApiClient;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using WelneTia.Model.Bindable.Filter;
using WelneTia.Model.Contract;
using Xunit;

namespace WelneTia.Tests
{
    /// <summary>
    /// 门店、渠道、分销商的各项工作，经由页面所调的 Manager 方法，对着替身后台
    /// </summary>
    public class ProductsStoreTests : IDisposable
    {
        private readonly DataStandIn _backend;

        public ProductsStoreTests()
        {
            // The store's pricetypeId "1" matches the first channel record, so the store loads
            // already bound to that channel.
            _backend = Start(
                ("950", "[{\"salerPoiCode\":30001,\"salerPoiName\":\"海边便利店\",\"pricetypeId\":\"1\",\"storeTag\":0}]"),
                ("399_CRM_REGION", "[{\"regionCode\":\"370000\",\"regionName\":\"山东省\"},{\"regionCode\":\"320000\",\"regionName\":\"江苏省\"}]"),
                ("938", "[{\"pricetypeId\":\"1\",\"pricetypeName\":\"零售价\",\"brandList\":[{\"brandCode\":\"B1\",\"brandName\":\"海之言\"}]},{\"pricetypeId\":\"2\",\"pricetypeName\":\"批发价\"}]"));
            // The indexer replaces an existing entry instead of throwing on a duplicate key, so
            // constructing the class once per test is safe for this static dictionary.
            BaseManager.CommonDicts["orderDeliverDefaultDaysInterval"] = new List<KeyValuePair<string, string>> { new KeyValuePair<string, string>("3", "3天") };
            BaseManager.CommonDicts["storeTag"] = new List<KeyValuePair<string, string>> { new KeyValuePair<string, string>("0", "无") };
        }

        public void Dispose()
        {
            _backend.Dispose();
        }

        /// <summary>
        /// 替身后台放上测试给的记录；上传与微服务地址也指向它
        /// </summary>
        internal static DataStandIn Start(params (string type, string json)[] records)
        {
            var backend = new DataStandIn(records);
            // Url_Upload is static, so each call repoints it at the newest backend's Url with
            // "upload" appended.
            BaseManager.Url_Upload = backend.Url + "upload";
            return backend;
        }

        [Fact]
        public void StoreChannelChangeIsSentForAListedStore()
        {
            // This manager's callback takes (data, msg, ok), not the (ok, msg, data) order the
            // other managers use.
            var stores = DataStandIn.Wait<R950Store>(cb => StoreManager.GetStoreList(null, (data, msg, ok) => cb(data)));
            var channels = DataStandIn.Wait<List<Channel>>(cb => SalesChannelManager.GetChannelBrands(cb));
            var store = new ShowStoreModel(stores.list.First(s => s.salerPoiName == "海边便利店"), channels, new List<Employee>());
            // The channel is found through the store's pricetypeId "1" in the list from
            // GetChannelBrands.
            Assert.Equal("零售价", store.BelongChannel.pricetypeName);

            store.BelongChannel = channels.Single(c => c.pricetypeName == "批发价");

            Assert.True(store.DataChanged);
            // The change carries the new pricetypeId "2"; the untouched address stays null.
            var change = store.GetChangedModel();
            Assert.Equal("2", change.pricetypeId);
            Assert.Null(change.dealerSalerAddress);
            Assert.True(DataStandIn.Wait<bool>(cb => StoreManager.SubmitStoreChanges(change, (ok, msg) => cb(ok))));
            // Two channels, matching the two records seeded under "938".
            Assert.Equal(2, BaseManager.ChannelList.Count);

            // Going back to the loaded channel clears DataChanged, because the flag compares
            // against the original value rather than counting edits.
            store.BelongChannel = channels.Single(c => c.pricetypeName == "零售价");
            Assert.False(store.DataChanged);
        }

        [Fact]
        public void StoreGoesOnThePreOrderWhiteList()
        {
            var info = new WhiteListModifyInfo { partnerPoiCode = "30001", partnerPoiType = "saler", relationStatus = "1" };
            // cb gets true only when the reply is Ok and its data is the boolean true; any other
            // data value gives false.
            Assert.True(DataStandIn.Wait<bool>(cb => EmployeeManager.ModifyWhiteList(new[] { info }, r => cb(r.Ok && r.data is true))));
        }

        [Fact]
        public void StoreIsRechargedAndItsRecordsAreAsked()
        {
            Assert.True(DataStandIn.Wait<bool>(cb => StoreManager.SubmitStoreRecharge(30001, 100, 10, "开业", r => cb(r.GotData()))));
            // A default PaginationParam is enough for the log request; the test only checks that
            // data came back.
            var log = DataStandIn.Wait<R_Rest_InfoResult<R_List<R11806StoreRechargeLog>>>(cb => StoreManager.GetStoreRechargeLog(30001, new PaginationParam(), cb));
            Assert.True(log.GotData());
        }

        [Fact]
        public void SalesChannelIsAddedRenamedAndDeleted()
        {
            Assert.True(DataStandIn.Wait<bool>(cb => SalesChannelManager.NewAddChannel("团购价", (ok, msg) => cb(ok))));
            // This channel is built locally with id "2", so the rename and delete requests name
            // the channel seeded as 批发价.
            var channel = new ShowChannelModel(new Channel { pricetypeId = "2", pricetypeName = "批发价" });
            channel.Name = "大客户价";
            Assert.True(channel.DataChanged);
            Assert.True(DataStandIn.Wait<bool>(cb => SalesChannelManager.SubmitChannelChanges(channel.GetChangedModel(), (ok, msg) => cb(ok))));
            Assert.True(DataStandIn.Wait<bool>(cb => SalesChannelManager.DeleteChannels(new List<ShowChannelModel> { channel }, (ok, msg) => cb(ok))));
        }

        [Fact]
        public void DistributorChannelsAddedAreListedAndOneIsGivenToADistributor()
        {
            foreach (var name in new[] { "一级分销", "二级分销" })
            {
                // Each channel is added in its own request, all under the "dst" type.
                Assert.True(DataStandIn.Wait<bool>(cb => SalesChannelManager.NewAddDstChannel("dst", name, (ok, msg) => cb(ok))));
            }

            var list = DataStandIn.Wait<R_List<Channel>>(cb => SalesChannelManager.GetDstOrCodChannelList("dst", (ok, data, msg) => cb(data)));

            // The list keeps the order in which the channels were added.
            Assert.Equal(new[] { "一级分销", "二级分销" }, list.data.Select(c => c.pricetypeName).ToArray());
            // 替身存下的渠道没有价格类型ID，这里补上
            list.data[1].pricetypeId = "9";
            // The distributor is built with no pricetypeId, like the stored channels.
            var dst = new ShowStoreModel(new DistributorInfo { id = "7", storeId = "40001" }, 1, list.data.ToList());
            dst.BelongChannel = list.data[1];
            Assert.True(dst.DataChanged);
            Assert.Equal("9", dst.GetDistributorModel().pricetypeId);
            Assert.True(DataStandIn.Wait<bool>(cb => SalesChannelManager.UpdateDistributorPriceType(null, dst.GetDistributorModel(), (ok, data, msg) => cb(ok))));

            // data[0] still has no pricetypeId, the same as the distributor, so choosing it leaves
            // DataChanged false.
            dst.BelongChannel = list.data[0];
            Assert.False(dst.DataChanged);
        }

        [Fact]
        public void VtcContractDriverAndStatisticsListsAnswer()
        {
            // These calls check only that each request succeeds, not what it returns.
            Assert.True(DataStandIn.Wait<bool>(cb => SalesChannelManager.GetVctList((ok, data, msg) => cb(ok))));
            Assert.True(DataStandIn.Wait<bool>(cb => SalesChannelManager.GetContractDriverList((ok, data, msg) => cb(ok))));
            var filter = new ShowDstStatisticsFilterModel { StoreId = "40001", ShowBeginDate = new DateTime(2024, 1, 1) };
            Assert.True(DataStandIn.Wait<bool>(cb => SalesChannelManager.GetDstBrandStatistics(new PaginationParam(), filter, (ok, data, msg) => cb(ok))));
        }

        [Fact]
        public void OfflineStoreFormGetsTheRegions()
        {
            // With ?. a reply without JData passes null to cb, and the Select below then fails the
            // test.
            var regions = DataStandIn.Wait<List<Region399>>(cb => StoreManager.GetRegion("", r => cb(r.JData?.list)));
            Assert.Equal(new[] { "山东省", "江苏省" }, regions.Select(r => r.regionName).ToArray());
        }
    }
}

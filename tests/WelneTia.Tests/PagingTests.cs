using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using QuavoTor.Logic.Manager;
using WelneTia.Model.Bindable;
using WelneTia.Service.Export;
using Xunit;

namespace WelneTia.Tests
{
    /// <summary>
    /// Exporting a whole order list: the downloader asks for as many pages as the total and the page
    /// size make, each request carries its own page, and the rows arrive once each, in order.
    /// </summary>
    public class PagingTests : IDisposable
    {
        // 250 stored orders in the stand-in backend's order list (REST 7911).
        private readonly DataStandIn _backend = new DataStandIn(("order_791",
            "[" + string.Join(",", Enumerable.Range(1, 250).Select(i => "{\"orderNo\":\"" + i + "\"}")) + "]"));

        public void Dispose()
        {
            _backend.Dispose();
        }

        private class Download : DataDownloadOrderListService<ShowOrderModel>
        {
            public readonly List<int> Progress = new List<int>();
            public List<ShowOrderModel> Rows;

            public Download() : base(null, new List<KeyValuePair<string, Func<ShowOrderModel, object>>>(), new ShowOrderFilterModel(), "订单", QueryType.Q911)
            {
            }

            public override void UpdateProgress(int percent)
            {
                Progress.Add(percent);
            }

            public override void OnComplated(List<ShowOrderModel> list, List<KeyValuePair<string, Func<ShowOrderModel, object>>> mapping, string title)
            {
                Rows = list;
            }
        }

        [Fact]
        public void AllPagesAreFetchedEachOnce()
        {
            var download = new Download();
            var done = new ManualResetEventSlim();

            download.Start(250, done.Set);

            Assert.True(done.Wait(TimeSpan.FromSeconds(30)));
            Assert.Equal(new[] { 33, 66, 100 }, download.Progress);
            Assert.Equal(Enumerable.Range(1, 250).Select(i => i.ToString()), download.Rows.Select(r => r.OrderItem.orderNo));
        }
    }
}

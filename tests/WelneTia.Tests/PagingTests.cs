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
        private readonly Process _backend;
        private readonly string _dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        public PagingTests()
        {
            // 250 stored orders in the stand-in backend's order list (REST 7911).
            var bin = AppDomain.CurrentDomain.BaseDirectory;
            Directory.CreateDirectory(Path.Combine(_dir, "data"));
            File.Copy(Path.Combine(bin, "accounts.json"), Path.Combine(_dir, "accounts.json"));
            File.WriteAllText(Path.Combine(_dir, "data", "order_791.json"),
                "[" + string.Join(",", Enumerable.Range(1, 250).Select(i => "{\"orderNo\":\"" + i + "\"}")) + "]");
            var exe = Path.Combine(bin, "Backend.exe");
            var mono = Type.GetType("Mono.Runtime") != null;
            _backend = Process.Start(new ProcessStartInfo(mono ? "mono" : exe, (mono ? "\"" + exe + "\" " : "") + "0 \"" + _dir + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            BaseManager.Url_MicroService = _backend.StandardOutput.ReadLine().Split(' ').Last().TrimEnd('/');
        }

        public void Dispose()
        {
            _backend.Kill();
            _backend.WaitForExit();
            Directory.Delete(_dir, true);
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

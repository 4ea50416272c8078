/*
 * DataStandIn gives each test its own backend process and a data folder that holds an accounts
 * file plus one JSON file per seeded record type. Its constructor starts the process and points
 * the static addresses in BaseManager and Config at it, so any manager call made while it is alive
 * reaches that process. Dispose stops the process and deletes the folder. Wait turns a
 * callback-style manager call into a blocking result. HomeTests uses it to check dashboard data
 * and access-right reloads, including a reload against a backend that is no longer running.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using QuavoTor;
using QuavoTor.Logic.Manager;
using QuavoTor.Service.Pagination;
using QuavoTor.Model.Contract;
using WelneTia.Logic.Manager;
using WelneTia.Model.Contract;
using Xunit;

namespace WelneTia.Tests
{
    /// <summary>
    /// The stand-in backend, as its own process, on a data folder of the test's own: accounts.json
    /// and the records the test puts there (data/&lt;type&gt;.json); the client's query address points at it.
    /// </summary>
    public sealed class DataStandIn : IDisposable
    {
        /// <summary>
        /// Each instance gets a new folder, so tests never share data files.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "standin-" + Guid.NewGuid().ToString("N"));
        private readonly Process _backend;

        public string Url { get; }

        public DataStandIn(params (string type, string json)[] records)
        {
            Directory.CreateDirectory(Path.Combine(_dir, "data"));
            // accounts.json has to sit beside the test binaries, because it is copied into the new
            // folder.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "accounts.json"), Path.Combine(_dir, "accounts.json"));
            foreach (var (type, json) in records)
            {
                // Each record type becomes data/<type>.json. A repeated type overwrites the
                // earlier file.
                File.WriteAllText(Path.Combine(_dir, "data", type + ".json"), json);
            }
            // The process must be running before the addresses below are set, because the address
            // comes from its output.
            _backend = StartBackend(_dir, "", out var url);
            Url = url;
            BaseManager.NaviSalt = "";
            // The query address is the printed address plus "query", while the other addresses
            // drop a trailing slash.
            BaseManager.Url_Query = Url + "query";
            BaseManager.Url_MicroService = Url.TrimEnd('/');
            Config.BRATENEXServerUrl = Url.TrimEnd('/');
        }

        /// <summary>
        /// Starts Backend.exe on a free loopback port (port 0) with the data folder and salt; the first line it prints names its address.
        /// </summary>
        internal static Process StartBackend(string dataDir, string salt, out string url)
        {
            var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Backend.exe");
            // Port 0 asks the backend for a free port. The data folder is quoted because it may
            // contain spaces.
            var args = $"0 \"{dataDir}\" {salt}";
            var mono = Type.GetType("Mono.Runtime") != null;
            // Under Mono the exe is passed to "mono" as its first argument. Otherwise the exe runs
            // directly.
            var backend = Process.Start(new ProcessStartInfo(mono ? "mono" : exe, mono ? $"\"{exe}\" {args}" : args)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            // ReadLine blocks until the backend prints its first line, and the address is the last
            // space-separated word of that line.
            url = backend.StandardOutput.ReadLine().Split(' ').Last();
            return backend;
        }

        /// <summary>
        /// The first page of twenty, as a list page starts.
        /// </summary>
        public static PaginationParam FirstPage => new PaginationParam { PageNumber = 1, PageCount = 20 };

        /// <summary>
        /// Waits for a manager's callback.
        /// </summary>
        public static T Wait<T>(Action<Action<T>> call)
        {
            var done = new TaskCompletionSource<T>();
            // The completion source's SetResult is the callback. A second call to it would throw.
            call(done.SetResult);
            // A 20-second limit turns a callback that never comes into a failed assertion instead
            // of a hung test.
            Assert.True(done.Task.Wait(TimeSpan.FromSeconds(20)));
            return done.Task.Result;
        }

        public void Dispose()
        {
            // The folder is deleted only after the process has exited, so the process no longer
            // has it open.
            _backend.Kill();
            _backend.WaitForExit();
            Directory.Delete(_dir, true);
        }
    }

    public class HomeTests
    {
        [Fact]
        public void DashboardShowsTheBackendsSalesNoticesAndOrderCounts()
        {
            // Three record types are seeded, one each for the sales list, the notices and the
            // order counts.
            using (new DataStandIn(
                ("399_WR_HOME_RETAIL", "[{\"title\":\"春季主推\",\"type\":\"5\"},{\"title\":\"品牌墙\",\"type\":\"3\"}]"),
                ("393", "[{\"items\":[{\"resname\":\"重要通知标题\"},{\"resname\":\"五一放假通知\",\"resurl\":\"http://127.0.0.1/n/1\"}]}]"),
                ("731", "[{\"subtotal\":[{\"status\":\"1\",\"cnt\":\"4\"},{\"status\":\"82\",\"cnt\":\"2\"}]}]")))
            {
                // Assert.Fail is the error callback, so any reported error fails the test.
                var sales = DataStandIn.Wait<R399Config<BrandTree399>>(done => HomeManager.GetCurrentSales(done, Assert.Fail));
                Assert.Equal(new[] { "春季主推", "品牌墙" }, sales.list.Select(s => s.title));

                var notices = DataStandIn.Wait<R393Notice>(done => HomeManager.GetImportantNotice(done, Assert.Fail));
                Assert.Equal("五一放假通知", notices.items[1].resname);

                var overview = DataStandIn.Wait<R731QueryOrder>(done => OrderManager.GetOrderOverview(done, Assert.Fail));
                // The order subtotal with status "1" must be the one whose count is "4".
                Assert.Equal("4", overview.subtotal.Single(s => s.status == "1").cnt);
            }
        }

        [Fact]
        public void ReloadedAccessRightsMarkADistributorsMenus()
        {
            // IsDst is static and shared, so it is reset before and after the test, which keeps
            // other tests from seeing it.
            BaseManager.IsDst = false;
            using (new DataStandIn(("968", "[{\"role\":{\"title\":\"" + Consts.Param_RoleType_DstDealer + "\",\"mark\":\"0\"}}]")))
            {
                // The seeded role's title is the distributor-dealer constant, so reloading with
                // true sets IsDst and leaves IsPlatformDealer false.
                Assert.True(DataStandIn.Wait<bool>(done => StartupManager.LoadAccessRights(true, done)));
                Assert.True(BaseManager.IsDst);
                Assert.False(BaseManager.IsPlatformDealer);
            }
            BaseManager.IsDst = false;
        }

        [Fact]
        public void FailedReloadKeepsTheAccessRightsHeld()
        {
            BaseManager.IsDst = true;
            var standIn = new DataStandIn();
            // Disposing right away leaves the addresses pointing at a backend that has stopped, so
            // the reload has to fail.
            standIn.Dispose();
            Assert.False(DataStandIn.Wait<bool>(done => StartupManager.LoadAccessRights(false, done)));
            // The failed reload does not change IsDst, which stays true from before.
            Assert.True(BaseManager.IsDst);
            BaseManager.IsDst = false;
        }
    }
}

using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using QuavoTor;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;
using Stubs.Backend;
using WelneTia.Logic.Manager;
using WelneTia.Model.Contract;
using Xunit;

namespace WelneTia.Tests
{
    /// <summary>
    /// The stand-in backend on a data folder of the test's own: accounts.json and the records the
    /// test puts there (data/&lt;type&gt;.json); the client's query address points at it.
    /// </summary>
    public sealed class DataStandIn : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "standin-" + Guid.NewGuid().ToString("N"));

        public BackendServer Server { get; }

        public DataStandIn(params (string type, string json)[] records)
        {
            Directory.CreateDirectory(Path.Combine(_dir, "data"));
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "accounts.json"), Path.Combine(_dir, "accounts.json"));
            foreach (var (type, json) in records)
            {
                File.WriteAllText(Path.Combine(_dir, "data", type + ".json"), json);
            }
            Server = new BackendServer(0, _dir).Start();
            BaseManager.NaviSalt = "";
            BaseManager.Url_Query = Server.Url + "query";
        }

        /// <summary>
        /// Waits for a manager's callback.
        /// </summary>
        public static T Wait<T>(Action<Action<T>> call)
        {
            var done = new TaskCompletionSource<T>();
            call(done.SetResult);
            Assert.True(done.Task.Wait(TimeSpan.FromSeconds(20)));
            return done.Task.Result;
        }

        public void Dispose()
        {
            Server.Stop();
            Directory.Delete(_dir, true);
        }
    }
}

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using QuavoTor.Logic.Manager;
using QuavoTor.Service.Pagination;
using WelneTia.Logic.ApiClient;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using WelneTia.Model.Contract;
using Xunit;

namespace WelneTia.Tests
{
    /// <summary>
    /// The stand-in backend started as the README says (Backend.exe port dataDir [salt]) with the data
    /// it ships, on a free loopback port; StartHost starts the program against it as App.config sets
    /// it up (HOST mode), with this run's port.
    /// </summary>
    public class StandIn : IDisposable
    {
        public string Url { get; }
        private readonly Process _process;

        public StandIn() : this("")
        {
        }

        internal StandIn(string salt)
        {
            _process = DataStandIn.StartBackend(AppDomain.CurrentDomain.BaseDirectory, salt, out var url);
            Url = url;
        }

        public static bool StartHost(string url)
        {
            Config.ServerMode = Consts.SERVER_MODE_HOST;
            Config.HostServerUrl = url + "query";
            Config.MsServerUrl = url.TrimEnd('/');
            return StartupManager.AppStart().Result;
        }

        public void Dispose()
        {
            _process.Kill();
            _process.WaitForExit();
        }
    }

    [CollectionDefinition("BaseManager")]
    public class StandInCollection : ICollectionFixture<StandIn>
    {
    }

    [Collection("BaseManager")]
    public class ApiManagerTests
    {
        private readonly StandIn _standIn;

        public ApiManagerTests(StandIn standIn)
        {
            _standIn = standIn;
            StandIn.StartHost(standIn.Url);
        }

        /// <summary>
        /// The store list's row reads the shipped dictionaries (901) by name, delivery interval and store tag.
        /// </summary>
        [Fact]
        public void StoreListPageComesFromTheStandInsStoresAndDictionaries()
        {
            var page = DataStandIn.Wait<R950Store>(done => StoreManager.GetStoreList(new PaginationParam { PageNumber = 2, PageCount = 2 },
                (stores, msg, ok) => done(ok ? stores : null)));

            Assert.Equal("路口小卖部", page.list.Single().salerPoiName);
            var row = new ShowStoreModel(page.list.Single(), new List<Channel>(), new List<Employee>());
            Assert.Equal("无", row.SelectedStoreTag.Value);
        }

        /// <summary>
        /// NAVI mode: the addresses and the key's salt come from the navi reply, so the error codes only
        /// decode when the salt was taken from it.
        /// </summary>
        [Fact]
        public void NaviModeTakesAddressesAndSaltFromTheNaviReply()
        {
            try
            {
                using (var salted = new StandIn("salt1"))
                {
                    Config.ServerMode = Consts.SERVER_MODE_NAVI;
                    Config.NaviServerUrl = salted.Url + "navi";

                    Assert.True(StartupManager.AppStart().Result);
                    Assert.Equal(salted.Url + "query", BaseManager.Url_Query);
                    Assert.Equal("账号或密码错误", BaseManager.ErrorCodes["102101"]);

                    // The network diagnosis reports a navi address that answers no navi file as failed.
                    Config.NaviServerUrl = salted.Url + "api/navi/list";
                    Assert.False(new W_NaviApiClient().Execute().Ok);
                }
            }
            finally
            {
                StandIn.StartHost(_standIn.Url);
            }
        }
    }
}

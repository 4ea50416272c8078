using System;
using System.IO;
using QuavoTor;
using QuavoTor.Logic.Manager;
using WelneTia.Logic.Manager;
using Xunit;

namespace WelneTia.Tests
{
    /// <summary>
    /// The start as the program joins it below the windows: App's start task, the login, and the home
    /// window's menu built for the kind of dealer the backend says logged in.
    /// </summary>
    [Collection("BaseManager")]
    public class StartTests
    {
        private readonly StandIn _standIn;

        public StartTests(StandIn standIn)
        {
            _standIn = standIn;
        }

        [Fact]
        public void DistributorLogsInToTheHomeMenuWithPurchaseOrders()
        {
            var errorCodes = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "399_CRM_ERROR_CODE.json"));
            var role = "[{\"role\":{\"title\":\"" + Consts.Param_RoleType_DstDealer + "\",\"mark\":\"0\"}}]";
            using (var backend = new DataStandIn(("399_CRM_ERROR_CODE", errorCodes), ("968", role)))
            {
                try
                {
                    Assert.True(StandIn.StartHost(backend.Url));
                    Assert.True(DataStandIn.Wait<bool>(done => LoginManager.Login("dealer01", "123456", null, (msg, code) => done(true), (msg, code) => done(false))));

                    var menus = ViewMapping.CreateMenu();

                    Assert.Equal(ViewMapping.Page_InfoPanel, menus[0].Items[0].Page);
                    Assert.Equal(ViewMapping.Id_DDGL, menus[1].Id);
                    Assert.Equal("_jhdgl", menus[2].Id);
                }
                finally
                {
                    BaseManager.IsDst = false;
                    StandIn.StartHost(_standIn.Url);
                }
            }
        }
    }
}

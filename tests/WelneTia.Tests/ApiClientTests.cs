using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using QuavoTor.Logic.Manager;
using WelneTia.Logic.ApiClient;
using Xunit;

namespace WelneTia.Tests
{
    /// <summary>
    /// The client's API clients against the stand-in backend, run as its own process (Mono's HttpListener
    /// can keep a test host from exiting) with accounts.json and data/ next to the tests.
    /// </summary>
    public class ApiClientTests : IDisposable
    {
        private readonly Process _backend;

        public ApiClientTests()
        {
            var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Backend.exe");
            var mono = Type.GetType("Mono.Runtime") != null;
            _backend = Process.Start(new ProcessStartInfo(mono ? "mono" : exe, (mono ? "\"" + exe + "\" " : "") + "0")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            // The first line names the address once the backend listens.
            var url = _backend.StandardOutput.ReadLine().Split(' ').Last();
            BaseManager.Url_Login = url + "login";
            BaseManager.Url_MicroService = url.TrimEnd('/');
        }

        public void Dispose()
        {
            _backend.Kill();
            _backend.WaitForExit();
        }

        [Fact]
        public void LoginAcceptsTheAccountPasswordAndRefusesAnother()
        {
            var ok = new W102LoginApiClient { UserName = "dealer01", Password = "123456" }.Execute();
            Assert.True(ok.GotData());
            Assert.Equal("经销商", ok.JData.customer[0].custTitle);
            Assert.False(string.IsNullOrEmpty(ok.JData.token));

            var wrong = new W102LoginApiClient { UserName = "dealer01", Password = "654321" }.Execute();
            Assert.False(wrong.GotData());
            Assert.Equal(Stubs.Backend.BackendServer.WrongPassword, wrong.Error);
        }

        [Fact]
        public void SavedCouponTemplatesComeBackInPages()
        {
            foreach (var title in new[] { "券1", "券2", "券3" })
            {
                Assert.True(new W9900savePcCouponsApiClient(new BradanexCouponTemplate { title = title }).ExecutePost().GotData());
            }

            var list = new W9908getTemplateListApiClient();
            list.Sender.pageNo = 2;
            list.Sender.pageSize = 2;
            var page = list.ExecutePost();

            Assert.True(page.GotData());
            Assert.Equal(3, page.data.totalRows);
            Assert.Equal(2, page.data.totalPages);
            Assert.Equal("券3", page.data.data.Single().title);
        }
    }
}

using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using QuavoTor.Logic.Manager;
using Stubs.Backend;
using WelneTia.Logic.ApiClient;
using Xunit;

namespace WelneTia.Tests
{
    [Collection("BaseManager")]
    public class ApiReplyFrameTests
    {
        /// <summary>
        /// A framed reply: type (2), error (4) and length (4), big-endian, then the payload; bytes past
        /// the length are not part of it.
        /// </summary>
        [Fact]
        public void ClassicReplyHeaderGivesTypeErrorAndPayloadLength()
        {
            var payload = ParserManager.EncodeDataByKey(Encoding.UTF8.GetBytes("{\"list\":[{\"salerPoiName\":\"海边便利店\"}]}"), ClientCode.AesKey(""), true);
            var frame = new byte[] { 0x03, 0xB6, 0, 0, 0, 7 }.Concat(Enumerable.Reverse(BitConverter.GetBytes(payload.Length)))
                .Concat(payload).Concat(Encoding.ASCII.GetBytes("tail")).ToArray();
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var url = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/";
            probe.Stop();
            using (var listener = new HttpListener { Prefixes = { url } })
            {
                listener.Start();
                Task.Run(() =>
                {
                    var context = listener.GetContext();
                    context.Response.OutputStream.Write(frame, 0, frame.Length);
                    context.Response.Close();
                });
                BaseManager.Url_Query = url + "query";
                BaseManager.NaviSalt = "";

                var result = new W950StoresQueryApiClient().Execute();

                Assert.Equal(950, result.Type);
                Assert.Equal(7, result.Error);
                Assert.Equal(QuavoTor.Resource.strings.R.action_failed, result.Msg);
                Assert.Equal("海边便利店", result.JData.list.Single().salerPoiName);
            }
        }
    }
}

/*
 * Checks how W950StoresQueryApiClient parses a binary-framed reply. It serves one hand-built HTTP
 * response from a loopback listener and points BaseManager.Url_Query at it for the call. Being in
 * the "BaseManager" collection keeps it from running in parallel with other tests that use that
 * address.
 */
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
            // The header reads: 0x03,0xB6 is 3*256+182 = 950 for the type, then error 7. The
            // length is reversed from BitConverter's little-endian bytes into big-endian. The
            // trailing "tail" lies past that length and must be ignored.
            var frame = new byte[] { 0x03, 0xB6, 0, 0, 0, 7 }.Concat(Enumerable.Reverse(BitConverter.GetBytes(payload.Length)))
                .Concat(payload).Concat(Encoding.ASCII.GetBytes("tail")).ToArray();
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var serve = Task.Run(() =>
            {
                using (var client = listener.AcceptTcpClient())
                {
                    var stream = client.GetStream();
                    stream.Read(new byte[8192], 0, 8192);
                    var head = Encoding.ASCII.GetBytes($"HTTP/1.1 200 OK\r\nContent-Length: {frame.Length}\r\nConnection: close\r\n\r\n");
                    stream.Write(head.Concat(frame).ToArray(), 0, head.Length + frame.Length);
                }
            });
            var query = BaseManager.Url_Query;
            // Port 0 let the system pick a free port, which is read back here. The address is
            // restored before the assertions, so a failing assertion cannot leave it set.
            BaseManager.Url_Query = $"http://127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}/query";

            var result = new W950StoresQueryApiClient().Execute();

            BaseManager.Url_Query = query;
            serve.Wait();
            listener.Stop();
            Assert.Equal(950, result.Type);
            Assert.Equal(7, result.Error);
            // A non-zero error yields the generic action_failed text as Msg, yet the payload is
            // still decoded.
            Assert.Equal(QuavoTor.Resource.strings.R.action_failed, result.Msg);
            Assert.Equal("海边便利店", result.JData.list.Single().salerPoiName);
        }
    }
}

/*
 * WebClient that applies a fixed timeout, in milliseconds, to every request it creates.
 */
using System;
using System.Net;

namespace QuavoTor.Common.Utility
{
    /// <summary>
    /// 可设置超时（毫秒）的 WebClient
    /// </summary>
    public class ExtendedWebClient : WebClient
    {
        public int Timeout { get; set; }

        public ExtendedWebClient(int timeout)
        {
            Timeout = timeout;
        }

        protected override WebRequest GetWebRequest(Uri address)
        {
            // Each upload or download builds its request here, so the timeout covers all of them.
            var request = base.GetWebRequest(address);
            request.Timeout = Timeout;
            return request;
        }
    }
}

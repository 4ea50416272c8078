/*
 * Base for REST calls to the microservices. A subclass names its tag and service; each call
 * creates a fresh S request through S_Base.Create, serializes it to JSON and sends it with
 * WebClient. The response body is parsed into R_Rest_InfoResult<R>. GET puts the escaped JSON in
 * the info query parameter, while POST sends it as the body. Send catches its exceptions, so
 * callers check HttpCode and subMessage for failure. The async variants run the same call on a
 * pool thread and deliver the result on the UI thread or on that worker.
 */
using System;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using QuavoTor.Common;
using QuavoTor.Common.Logging;
using QuavoTor.Common.Utility;
using QuavoTor.Logic.Manager;
using QuavoTor.Model;
using QuavoTor.Model.Contract;

namespace QuavoTor.Logic.ApiClient.RestApi
{
    /// <summary>
    /// 微服务接口基类：请求为 JSON，应答为 {code, message, subCode, subMessage, data}
    /// </summary>
    public abstract class BaseRestApiClient<S, R> where S : S_Base, new() where R : class
    {
        protected abstract string RestApiTag { get; }

        protected virtual string MicroServiceName => string.Empty;

        protected virtual string CombineGetUrl(string apiTag, string info, string baseUrl = "")
        {
            baseUrl = string.IsNullOrEmpty(baseUrl) ? BaseManager.Url_MicroService : baseUrl;
            // Builds base/service+tag?info=... with the tag appended to the service name with no
            // separator. An empty base falls back to BaseManager.Url_MicroService.
            return $"{baseUrl}/{MicroServiceName}{apiTag}?info={info}";
        }

        protected virtual string CombinePostUrl(string serviceName, string apiTag, string baseUrl = "")
        {
            baseUrl = string.IsNullOrEmpty(baseUrl) ? BaseManager.Url_MicroService : baseUrl;
            return $"{baseUrl}/{serviceName}{apiTag}";
        }

        public virtual R_Rest_InfoResult<R> ExecutePost()
        {
            return PostInfo(GetSender());
        }

        public virtual R_Rest_InfoResult<R> ExecuteGet()
        {
            return GetInfo(GetSender());
        }

        /// <summary>
        /// isIncludeContract 为调用方的标记，请求与应答不因它而变
        /// </summary>
        public virtual void ExecutePostAsync(Action<R_Rest_InfoResult<R>> action, bool invokeOnUI = true, bool isIncludeContract = false)
        {
            Run(ExecutePost, action, invokeOnUI);
        }

        public virtual void ExecutePostAsync<T>(Action<T> action, bool invokeOnUI = true, bool isIncludeContract = false) where T : R_Rest_InfoResult<R>
        {
            // Wraps action so the result is cast to T before action is called.
            ExecutePostAsync(result => action?.Invoke((T)result), invokeOnUI);
        }

        public virtual void ExecuteGetAsync(Action<R_Rest_InfoResult<R>> action, bool invokeOnUI = true)
        {
            Run(ExecuteGet, action, invokeOnUI);
        }

        private static void Run(Func<R_Rest_InfoResult<R>> execute, Action<R_Rest_InfoResult<R>> action, bool invokeOnUI)
        {
            Task.Factory.StartNew(() =>
            {
                // execute is synchronous, and Send keeps request failures inside the result
                // instead of throwing.
                var data = execute();
                if (invokeOnUI)
                {
                    // Delivery blocks this worker until the UI thread has run action.
                    CommonHelper.InvokeOnUI(() => action?.Invoke(data));
                }
                else
                {
                    action?.Invoke(data);
                }
            });
        }

        protected S GetSender()
        {
            return S_Base.Create<S>();
        }

        /// <summary>
        /// serviceName 为空时用本接口的微服务名
        /// </summary>
        protected R_Rest_InfoResult<R> PostInfo(S sender, string serviceName = "")
        {
            // An empty serviceName falls back to MicroServiceName. The tag is trimmed so that
            // stray spaces do not end up in the URL.
            var url = CombinePostUrl(string.IsNullOrEmpty(serviceName) ? MicroServiceName : serviceName, RestApiTag.Trim());
            return Send(url, sender.ToJson(), true);
        }

        protected R_Rest_InfoResult<R> GetInfo(S sender)
        {
            // The JSON is percent-escaped for the query string: {"a":1} becomes %7B%22a%22%3A1%7D.
            var url = CombineGetUrl(RestApiTag.Trim(), UrlEncoder.escapeURIComponent(sender.ToJson()));
            return Send(url, null, false);
        }

        private R_Rest_InfoResult<R> Send(string url, string json, bool post)
        {
            var result = new R_Rest_InfoResult<R>();
            try
            {
                Logger.LogDebug("{0}请求{1}：{2}", post ? "POST" : "GET", url, json);
                if (!CommonHelper.GetNetworkStatus())
                {
                    // Caught below as a WebException with no response, so HttpCode stays null and
                    // subMessage reports a network failure.
                    throw new WebException("本地连接没有网络服务");
                }
                var client = new WebClient { Encoding = Encoding.UTF8 };
                client.Headers.Add(HttpRequestHeader.UserAgent, Config.UserAgent);
                // The header is sent even without a login, carrying an empty token.
                client.Headers.Add("token", BaseManager.Token ?? string.Empty);
                string body;
                if (post)
                {
                    client.Headers.Add(HttpRequestHeader.ContentType, "application/json; charset=UTF-8");
                    body = client.UploadString(url, json);
                }
                else
                {
                    body = client.DownloadString(url);
                }
                // If the body does not parse to an object, the empty result is kept; Info carries
                // the raw body either way.
                result = BaseModel.Create<R_Rest_InfoResult<R>>(body) ?? result;
                result.Info = body;
                // Set to 200 after any completed request, because WebClient throws a WebException
                // for error statuses.
                result.HttpCode = (int)HttpStatusCode.OK;
                Logger.LogDebug("响应{0}[code={1}|subMessage={2}]：{3}", url, result.code, result.subMessage, body);
            }
            catch (WebException we)
            {
                // The numeric HTTP status when the server answered, or null when no response came
                // back.
                result.HttpCode = (we.Response as HttpWebResponse)?.StatusCode.GetHashCode();
                result.subMessage = QuavoTor.Resource.strings.R.net_failure;
                Logger.Log(LogType.Exception, $"Rest WebException : {url}", we);
            }
            catch (Exception ex)
            {
                result.subMessage = QuavoTor.Resource.strings.R.error_unkown;
                Logger.Log(LogType.Exception, $"Rest Exception : {url}", ex);
            }
            return result;
        }
    }
}

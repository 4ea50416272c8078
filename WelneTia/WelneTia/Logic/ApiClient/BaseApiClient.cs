/*
 * Base for typed API calls. A request object of type S is created, serialized to JSON and
 * encrypted with a key from ParserManager. It is then sent either as a GET query parameter
 * (GetInfo) or as a framed multipart POST body (PostInfo), and the binary reply is decoded into an
 * R_InfoResult<R> by ParseResult. Subclasses supply ApiTag and usually override Execute to fill
 * request fields before calling GetInfo. The ExecuteAsync overloads run Execute on a pool task.
 * Failures inside the request's try block are not thrown but reported as Error -1 with a localized
 * message.
 */
using System;
using System.Linq;
using QuavoTor.Common.Logging;
using QuavoTor.Common.Utility;
using QuavoTor.Logic.Manager;
using QuavoTor.Model;
using QuavoTor.Model.Contract;
using WelneTia.Resource.strings;
using System.Net;
using System.Text;
using System.Threading.Tasks;

namespace WelneTia.Logic.ApiClient
{
    /// <summary>
    /// The new() constraint on S lets GetSender create a request through S_Base.Create&lt;S&gt;.
    /// </summary>
    public abstract class BaseApiClient<S, R> where S : S_Base,new() where R : class
    {
        protected BaseApiClient() { }
        /// <summary>
        /// Byte widths of the reply header fields read by ParseResult: a 2-byte type, a 4-byte
        /// error code and a 4-byte content length.
        /// </summary>
        private readonly int LEN_TYPE = 2;
        private readonly int LEN_ERROR = 4;
        private readonly int LEN_CONTENT = 4;
        private readonly int LEN_FILE = 4;
        private const string CHARSERT = "Charsert";
        private const string CHARSET = "UTF-8";
        private readonly string CON_TYPE = "Content-Type";
        private const string CONTENT_TYPE = "multipart/form-data";
        private const string CONNECTION = "connection";
        private const string KEEP_ALIVE = "keep-alive";
        private const string LINE_END = "\r\n";
        private const string PREFIX = "--";
        /// <summary>
        /// Static in a generic class, so each closed BaseApiClient&lt;S, R&gt; type gets one GUID
        /// per process. That GUID is reused for every POST made by clients of that type.
        /// </summary>
        private static readonly string BOUNDARY = Guid.NewGuid().ToString();
        private readonly string CON_TYPE_ = "multipart/form-data;boundary=" + BOUNDARY;
        private readonly string CON_TYPE__ = "Content-Type: application/octet-stream; charset=UTF-8\r\n";
        private readonly string CON_TYPE___ = "Content-Disposition: form-data; name=\"file\"; filename=\"";
        /// <summary>
        /// The key depends on BaseManager.NaviSalt. The same key must encrypt the request and
        /// decrypt its reply, so GetInfo and PostInfo fetch it once and pass it into ParseResult.
        /// </summary>
        protected byte[] GetAesKey()
        {
            return ParserManager.GetAesKey("AES_KEY_SEED_PLACEHOLDER", BaseManager.NaviSalt);
        }
        
        /// <summary>
        /// Reads a big-endian header. Each field is reversed before BitConverter so that it reads
        /// correctly on a little-endian machine. Example: 00 01 | 00 00 00 00 | 00 00 00 05 gives
        /// Type 1, Error 0 and a content length of 5, followed by 5 encrypted bytes that are
        /// decoded into Info. A reply shorter than 10 bytes is only logged and leaves Ok false, so
        /// no JSON is parsed.
        /// </summary>
        protected void ParseResult(R_InfoResult<R> result, byte[] dataBytes, byte[] key)
        {
            if (dataBytes.Length >= 10)
            {
                int i = 0;
                result.Type = BitConverter.ToInt16(dataBytes.Skip(i).Take(LEN_TYPE).Reverse().ToArray(), 0);
                i += LEN_TYPE;
                result.Error = BitConverter.ToInt32(dataBytes.Skip(i).Take(LEN_ERROR).Reverse().ToArray(), 0);
                i += LEN_ERROR;
                var len = BitConverter.ToInt32(dataBytes.Skip(i).Take(LEN_CONTENT).Reverse().ToArray(), 0);
                i += LEN_CONTENT;
                // If the reply holds fewer than len bytes, Take returns what is there without
                // failing.
                var tmp_bytes = dataBytes.Skip(i).Take(len).ToArray();
                if (tmp_bytes != null)
                {
                    result.Info = ParserManager.DecodeDataByKey(tmp_bytes, key);
                    result.Ok = true;
                }
                // Error is looked up in BaseManager.ErrorCodes by its decimal text, with
                // action_failed as the fallback. Ok can still be true here, so a msg from the JSON
                // body below can replace this text.
                if (result.Error != 0)
                {
                    if (BaseManager.ErrorCodes.ContainsKey(result.Error.ToString()))
                    {
                        result.Msg = BaseManager.ErrorCodes[result.Error.ToString()];
                    }
                    else
                    {
                        result.Msg = WelneTia.Resource.strings.R.action_failed;
                    }
                }
            }
            else
            {
                Logger.LogError("the minium length of response is 8, but here only get " + dataBytes.Length);
            }
            // JSON is parsed into JData only when decoding succeeded and Info is non-empty. A
            // non-empty msg from an R_Base reply wins over the error-code message.
            if (result.Ok)
            {
                if (!string.IsNullOrEmpty(result?.Info))
                {
                    result.JData = BaseModel.Create<R>(result.Info);
                    var msg = (result.JData as R_Base)?.msg;
                    if (!string.IsNullOrEmpty(msg))
                    {
                        result.Msg = msg;
                    }
                }
            }
        }

        protected abstract short ApiTag { get; }
        /// <summary>
        /// Example: ApiTag 399 gives "&lt;Url_Query&gt;?type=399&amp;info=&lt;encrypted text&gt;".
        /// The info text is appended exactly as EncodeDataByKey returned it.
        /// </summary>
        protected virtual string GetCombineUrl(int apiTag, string info)
        {
            var url = string.Format("{0}?type={1}&info={2}", BaseManager.Url_Query, apiTag, info);
            return url;
        }
        /// <summary>
        /// Serialization, key creation and encryption run before the try block, so exceptions from
        /// them reach the caller instead of becoming Error -1.
        /// </summary>
        protected virtual R_InfoResult<R> GetInfo(S_Base sender)
        {
            R_InfoResult<R> result = new R_InfoResult<R>();
            var client_json = sender.ToJson();

            var type_name = sender.GetType().FullName;
            var key = GetAesKey();
            var info = ParserManager.EncodeDataByKey(client_json, key);
            var url = GetCombineUrl(ApiTag, info);

            try
            {
                Logger.LogFile("GET请求{0}", type_name);
                Logger.LogDebug("GET请求{0}：{1}", ApiTag, client_json);

                // Raising WebException here sends an offline machine through the same net_failure
                // path as a failed download, without contacting the URL.
                if (!CommonHelper.GetNetworkStatus())
                {
                    throw new WebException("本地连接没有网络服务");
                }
                var client = new WebClient();
                client.Headers.Add(HttpRequestHeader.UserAgent, Config.UserAgent);
                var dataBytes = client.DownloadData(new Uri(url));
                // WebClient throws WebException for error statuses, so reaching this line means
                // the server answered with success.
                result.HttpCode = (int)HttpStatusCode.OK;
                ParseResult(result, dataBytes, key);
                Logger.LogFile("GET响应{0}[error={1}|Msg={2}]", ApiTag, result.Error, result.Msg);
                Logger.LogDebug("GET响应{0}[error={1}|Msg={2}]：{3}", ApiTag, result.Error, result.Msg, result.Info);
            }
            catch (WebException we)
            {
                // HttpCode holds the numeric HTTP status when the server responded, and stays null
                // when no response exists, such as after a connection failure.
                result.HttpCode = (we.Response as HttpWebResponse)?.StatusCode.GetHashCode();
                result.Msg = WelneTia.Resource.strings.R.net_failure;
                result.Error = -1;
                Logger.Log(LogType.Exception, $"GetInfo WebException : {url}", we);
            }
            catch (Exception ex)
            {
                result.Msg = WelneTia.Resource.strings.R.error_unkown;
                result.Error = -1;
                Logger.Log(LogType.Exception, $"GetInfo Exception : {url}", ex);
            }


            return result;
        }
        /// <summary>
        /// The default sends a request with only the values S_Base.Create gives. Subclasses
        /// override this to set request fields first.
        /// </summary>
        public virtual R_InfoResult<R> Execute()
        {
            var sender = GetSender();
            return GetInfo(sender);
        }
        public virtual Task<R_InfoResult<R>> ExecuteAsync()
        {
            // Any exception that escapes Execute surfaces through the returned task.
            return Task.Factory.StartNew(() =>
            {
                return Execute();
            });
        }
        /// <summary>
        /// With invokeOnUI true the callback runs on the UI thread and may touch controls; with
        /// false it runs on the pool thread. A null action is ignored. isIncludeContract is the
        /// caller's mark; the request and the reply do not change with it.
        /// </summary>
        public virtual void ExecuteAsync(Action<R_InfoResult<R>> action, bool invokeOnUI = true, bool isIncludeContract = false)
        {
            // The task is not returned, so the caller learns the outcome only through the action.
            Task.Factory.StartNew(() =>
            {
                var data = Execute();
                if (invokeOnUI)
                {
                    CommonHelper.InvokeOnUI(() =>
                    {
                        action?.Invoke(data);
                    });
                }
                else
                {
                    action?.Invoke(data);
                }
            });
        }
        /// <summary>
        /// The callback takes the result as the reply type the caller names.
        /// </summary>
        public virtual void ExecuteAsync<T>(Action<T> action, bool invokeOnUI = true, bool isIncludeContract = false) where T : R_InfoResult<R>
        {
            ExecuteAsync(result => action?.Invoke((T)result), invokeOnUI);
        }
        protected S GetSender()
        {
            return S_Base.Create<S>();
        }
        /// <summary>
        /// Builds a binary frame: a 2-byte big-endian ApiTag, a 4-byte length, then the encrypted
        /// JSON. For file senders it adds a 4-byte file length and the encrypted file bytes. The
        /// whole frame is wrapped as one multipart part and uploaded to BaseManager.Url_Upload.
        /// </summary>
        protected virtual R_InfoResult<R> PostInfo(S_Base sender)
        {
            R_InfoResult<R> result = new R_InfoResult<R>();

            try
            {

                var client_json = sender.ToJson();
                var type_name = sender.GetType().FullName;
                Logger.LogFile("POST请求{0}", type_name);
                Logger.LogDebug("POST请求{0}：\n{1}", ApiTag, client_json);

                var aes_key = GetAesKey();
                var data_bytes = ParserManager.EncodePostDataByKey(client_json, aes_key);

                // ApiTag is a short, so GetBytes yields 2 bytes. After reversing, 399 becomes 01
                // 8F.
                var tag_bytes = BitConverter.GetBytes(ApiTag).Reverse().ToArray();
                var len_bytes = BitConverter.GetBytes(data_bytes.Length).Reverse().ToArray();
                var info = tag_bytes.Concat(len_bytes).Concat(data_bytes).ToArray();

                // Only senders of type S_Base_With_FileBytes add the file section. Other senders
                // end the frame after the JSON data.
                if (sender is S_Base_With_FileBytes s_base)
                {
                    var file_data = ParserManager.EncodeDataByKey(s_base.fileData, aes_key, false);
                    var file_len = BitConverter.GetBytes(file_data.Length).Reverse().ToArray();
                    info = info.Concat(file_len).Concat(file_data).ToArray();
                }

                // The part header is a boundary line, a Content-Disposition line whose filename is
                // the frame length, a Content-Type line and a blank line. A closing "--boundary--"
                // line follows the frame. Example: a 40-byte frame gives filename="40".
                var sb = new StringBuilder();
                sb.Append(PREFIX).Append(BOUNDARY).Append(LINE_END);
                sb.Append(CON_TYPE___ + info.Length + "\"" + LINE_END);
                sb.Append(CON_TYPE__).Append(LINE_END);
                info = Encoding.UTF8.GetBytes(sb.ToString()).Concat(info)
                    .Concat(Encoding.UTF8.GetBytes(LINE_END))
                    .Concat(Encoding.UTF8.GetBytes(PREFIX + BOUNDARY + PREFIX + LINE_END))
                    .ToArray();

                // The Content-Type header carries the same BOUNDARY as the body lines. The server
                // can only split the body if the two match.
                var client = new WebClient()
                {
                    Headers = {
                        { HttpRequestHeader.UserAgent, "Apache-HttpClient/UNAVAILABLE (java 1.4);wincrm;synebex;crma_winretaildealer" },
                        { HttpRequestHeader.AcceptCharset, CHARSET },
                        { HttpRequestHeader.ContentType, CON_TYPE_ }
                    }
                };


                var dataBytes = client.UploadData(BaseManager.Url_Upload, info);
                result.HttpCode = (int)HttpStatusCode.OK;

                ParseResult(result, dataBytes, aes_key);
                Logger.LogFile("POST响应{0}[error={1}|Msg={2}]", ApiTag, result.Error, result.Msg);
                Logger.LogDebug("POST响应{0}[error={1}|Msg={2}]：{3}", ApiTag, result.Error, result.Msg, result.Info);
            }
            catch (WebException we)
            {
                result.HttpCode = (we.Response as HttpWebResponse)?.StatusCode.GetHashCode();
                result.Msg = WelneTia.Resource.strings.R.net_failure;
                result.Error = -1;
                Logger.Log(LogType.Exception, $"PostInfo WebException : {BaseManager.Url_Upload}", we);
            }
            catch (Exception ex)
            {
                result.Msg = WelneTia.Resource.strings.R.error_unkown;
                result.Error = -1;
                Logger.Log(LogType.Exception, $"PostInfo Exception : {BaseManager.Url_Upload}", ex);
            }

            return result;
        }
    }
}

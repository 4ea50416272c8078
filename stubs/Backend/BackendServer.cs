// 经销商后台替身：本机回环地址上的 HttpListener，说客户端的协议（见 README 的 stubs 一节）。
// 经典接口 ?type=&info=（按 type 分派，帧格式应答）、登录 102（accounts.json）、导航文件、REST 微服务接口。
// 返回的都来自请求所发或数据文件（dataDir/data/*.json），保存的记录只在内存里。
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using QuavoTor.Logic.Manager;

namespace Stubs.Backend
{
    public class BackendServer
    {
        /// <summary>
        /// 密码错误（或无此账号）时登录应答的错误码；其文字在 data/399_CRM_ERROR_CODE.json
        /// </summary>
        public const int WrongPassword = 102101;

        /// <summary>
        /// S_Base 的公共字段，不算记录内容
        /// </summary>
        static readonly string[] BaseFields = { "grp", "lang", "platform", "ver", "src", "token", "did", "mac", "imei" };
        static readonly string[] PageNoNames = { "pageNo", "pageNum", "page", "currentPageNo" };
        static readonly string[] PageSizeNames = { "pageSize", "pagesize", "rows" };
        static readonly string[] AddVerbs = { "save", "add", "create", "insert" };
        static readonly string[] ChangeVerbs = { "update", "modify", "edit" };
        static readonly string[] QueryVerbs = { "find", "list", "get", "query", "page", "look", "detail" };
        static readonly string[] DeleteVerbs = { "del", "remove" };

        readonly HttpListener _listener = new HttpListener();
        readonly string _salt;
        readonly JArray _accounts;
        readonly Dictionary<string, List<JObject>> _records = new Dictionary<string, List<JObject>>();
        byte[] _key, _naviKey;

        public int Port { get; }

        /// <summary>
        /// 本服务的根地址，如 http://127.0.0.1:18080/
        /// </summary>
        public string Url => $"http://127.0.0.1:{Port}/";

        /// <param name="port">0 时取一个空闲端口</param>
        /// <param name="dataDir">放 accounts.json 和 data/ 的目录</param>
        /// <param name="salt">经典接口密钥的 salt（HOST 模式客户端用 ""），导航应答也发这个</param>
        public BackendServer(int port, string dataDir, string salt = "")
        {
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            Port = port;
            _salt = salt ?? "";
            _accounts = JArray.Parse(File.ReadAllText(Path.Combine(dataDir, "accounts.json")));
            var data = Path.Combine(dataDir, "data");
            if (Directory.Exists(data))
            {
                foreach (var file in Directory.GetFiles(data, "*.json"))
                {
                    _records[Path.GetFileNameWithoutExtension(file)] = JArray.Parse(File.ReadAllText(file)).Cast<JObject>().ToList();
                }
            }
            _listener.Prefixes.Add(Url);
        }

        public BackendServer Start()
        {
            _listener.Start();
            _listener.BeginGetContext(Accept, null);
            return this;
        }

        void Accept(IAsyncResult ar)
        {
            HttpListenerContext context;
            try
            {
                context = _listener.EndGetContext(ar);
                _listener.BeginGetContext(Accept, null);
            }
            catch (Exception)
            {
                // 已停止
                return;
            }
            Handle(context);
        }

        public void Stop()
        {
            _listener.Close();
        }

        void Handle(HttpListenerContext context)
        {
            var request = context.Request;
            var raw = request.RawUrl.Split(new[] { '?' }, 2);
            var path = Uri.UnescapeDataString(raw[0]).Trim();
            var query = (raw.Length > 1 ? raw[1] : "").Split('&').Select(p => p.Split(new[] { '=' }, 2))
                .Where(p => p.Length == 2).GroupBy(p => p[0]).ToDictionary(g => g.Key, g => g.First()[1]);
            try
            {
                if (request.HttpMethod == "GET" && query.ContainsKey("type"))
                {
                    var tag = short.Parse(query["type"]);
                    var sent = JObject.Parse(ParserManager.DecodeDataByKey(query.ContainsKey("info") ? query["info"] : "", Key()));
                    Reply(context, Classic(tag, sent, false));
                }
                else if (request.HttpMethod == "POST" && (request.ContentType ?? "").StartsWith("multipart/form-data"))
                {
                    var part = FilePart(ReadAll(request.InputStream), request.ContentType);
                    var tag = (short)(part[0] << 8 | part[1]);
                    var len = part[2] << 24 | part[3] << 16 | part[4] << 8 | part[5];
                    var sent = JObject.Parse(ParserManager.DecodeDataByKey(part.Skip(6).Take(len).ToArray(), Key()));
                    Reply(context, Classic(tag, sent, true));
                }
                else if (path.Contains("/api/"))
                {
                    var body = request.HttpMethod == "GET"
                        ? Uri.UnescapeDataString(query.ContainsKey("info") ? query["info"] : "{}")
                        : new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
                    Reply(context, Encoding.UTF8.GetBytes(Rest(path, JObject.Parse(body)).ToString(Formatting.None)), "application/json; charset=UTF-8");
                }
                else if (path.EndsWith("/navi"))
                {
                    if (_naviKey == null)
                    {
                        _naviKey = ClientCode.AesKey(ClientCode.NaviKeyPart);
                    }
                    var navi = new JObject
                    {
                        ["url_query"] = Url + "query",
                        ["url_login"] = Url + "login",
                        ["url_upload"] = Url + "upload",
                        ["url_microservice"] = Url.TrimEnd('/'),
                        ["url_hstore"] = Url + "hstore",
                        ["salt"] = _salt
                    };
                    Reply(context, ParserManager.EncodeDataByKey(Encoding.UTF8.GetBytes(navi.ToString(Formatting.None)), _naviKey, true));
                }
                else
                {
                    context.Response.StatusCode = 404;
                    context.Response.Close();
                }
            }
            catch (Exception e)
            {
                context.Response.StatusCode = 500;
                Reply(context, Encoding.UTF8.GetBytes(e.Message), "text/plain; charset=UTF-8");
            }
        }

        byte[] Key()
        {
            return _key ?? (_key = ClientCode.AesKey(_salt));
        }

        /// <summary>
        /// 经典接口：102 按 accounts.json 登录；上传（POST）的请求按 type 存下；其余（GET）返回该 type 存着的记录，
        /// 399 的各数据源按请求的 datasrc 分开；客户端的应答类型不是列表的，GET 所带的值存进该 type 的那条记录并返回它；
        /// 带 opType 的 POST（989）也用该 type 的那条记录：add/remove 增减其中的列表值，query 只返回它。应答帧：type(2) + error(4) + len(4) + AES(deflate(JSON))，大端。
        /// </summary>
        byte[] Classic(short tag, JObject sent, bool posted)
        {
            var error = 0;
            JObject reply;
            if (tag == 102)
            {
                var account = _accounts.Cast<JObject>().FirstOrDefault(a => (string)a["user"] == (string)sent["user"]);
                if (account == null || !string.Equals((string)account["pwd"], (string)sent["pwd"], StringComparison.OrdinalIgnoreCase))
                {
                    error = WrongPassword;
                    reply = new JObject();
                }
                else
                {
                    reply = new JObject
                    {
                        ["customer"] = new JArray(account["customer"]),
                        ["tag"] = account["tag"],
                        ["token"] = Guid.NewGuid().ToString("N"),
                        ["timestamp"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()
                    };
                }
            }
            else
            {
                var key = Str(sent["datasrc"]) == "" ? tag.ToString() : tag + "_" + sent["datasrc"];
                var records = Records(key);
                var record = Record(sent);
                var op = Str(record["opType"]);
                if (posted && op == "")
                {
                    lock (records) records.Add(record);
                    reply = new JObject();
                }
                else if (posted || ClientCode.ClassicReplyType(tag)?.GetProperty("list") == null)
                {
                    // 应答不是列表（如 393 的公告、988 的起订金额）：该 type 只存一条记录，请求里有值的字段存进去，应答就是这条记录；
                    // 带 opType 的（989 热销）：add 把所带列表的值并进记录的同名列表，remove 去掉，query 只返回记录
                    lock (records)
                    {
                        if (records.Count == 0) records.Add(new JObject());
                        foreach (var p in record.Properties().Where(p => posted && p.Value is JArray))
                        {
                            var kept = (records[0][p.Name] ?? new JArray()).Select(Str);
                            var values = p.Value.Select(Str);
                            records[0][p.Name] = new JArray(op == "add" ? kept.Union(values) : op == "remove" ? kept.Except(values) : kept);
                        }
                        foreach (var p in record.Properties().Where(p => !posted && !(p.Value.Type == JTokenType.Null || Str(p.Value) == "" || p.Value is JContainer c && !c.HasValues)))
                        {
                            records[0][p.Name] = p.Value;
                        }
                        reply = (JObject)records[0].DeepClone();
                    }
                }
                else
                {
                    var page = Page(records, sent, out var pageNo, out var pageSize, out var totalPages);
                    reply = new JObject
                    {
                        ["list"] = page, ["totalCount"] = records.Count, ["totalResult"] = records.Count, ["totalPage"] = totalPages,
                        ["pageNo"] = pageNo, ["pageSize"] = pageSize
                    };
                }
            }
            var data = ParserManager.EncodeDataByKey(Encoding.UTF8.GetBytes(reply.ToString(Formatting.None)), Key(), true);
            return Enumerable.Reverse(BitConverter.GetBytes(tag))
                .Concat(Enumerable.Reverse(BitConverter.GetBytes(error)))
                .Concat(Enumerable.Reverse(BitConverter.GetBytes(data.Length)))
                .Concat(data).ToArray();
        }

        /// <summary>
        /// REST 接口，路径形如 /{服务}/api/{区}/{编号}/v1/{动词...}。记录按“编号前的区 + 编号去掉末位”分组
        /// （如 coupons/9900 保存与 coupons/9908 查询同组）。末段驼峰词里第一个动词决定做什么：
        /// save/add/create/insert 存入（带 id 且已有同 id 的记录则合并），update/modify/edit 合并到同 id 的记录，
        /// find/list/get/query/page/look/detail 返回本组记录，形状按客户端该接口的返回类型：R_List 分页、数组、或单条（按请求的 id 字段找）；
        /// del/remove（含 delete）删去请求的 id 字段（id、…Id、ids、…Ids，数组或逗号分隔）所指的记录：其 id 或同名字段（不分大小写）是其中一个值。
        /// 其余动词只应答成功；不是查询的，客户端返回类型为 bool 或 object 时数据为 true，否则不带数据。
        /// </summary>
        JObject Rest(string path, JObject sent)
        {
            var segments = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            var n = Array.FindIndex(segments, s => s.Length > 1 && s.All(char.IsDigit));
            var records = Records(n > 0 ? segments[n - 1] + "_" + segments[n].Substring(0, segments[n].Length - 1) : path);
            var verb = Regex.Split(segments.Last(), "(?<=[a-z0-9])(?=[A-Z])").Select(w => w.ToLowerInvariant())
                .Select(w => AddVerbs.Concat(ChangeVerbs).Concat(QueryVerbs).Concat(DeleteVerbs).FirstOrDefault(w.StartsWith)).FirstOrDefault(v => v != null);
            var replyType = ClientCode.RestReplyType(path) ?? ClientCode.RestReplyType(path.Substring(Math.Max(path.IndexOf('/', 1), 0)));
            JToken data = replyType == typeof(bool) || replyType == typeof(object) ? (JToken)true : null;
            if (QueryVerbs.Contains(verb))
            {
                lock (records)
                {
                    if (replyType == null || replyType.Name == "R_List`1")
                    {
                        var page = Page(records, sent, out var pageNo, out var pageSize, out var totalPages);
                        data = new JObject
                        {
                            ["data"] = page, ["totalRows"] = records.Count, ["totalPages"] = totalPages,
                            ["pageNo"] = pageNo, ["pageSize"] = pageSize
                        };
                    }
                    else if (replyType != typeof(string) && typeof(System.Collections.IEnumerable).IsAssignableFrom(replyType))
                    {
                        data = new JArray(records);
                    }
                    else
                    {
                        var ids = Record(sent).Properties().Where(p => (p.Name == "id" || p.Name.EndsWith("Id")) && Str(p.Value) != "").ToList();
                        data = records.FirstOrDefault(r => ids.All(p => r[p.Name] == null || Str(r[p.Name]) == Str(p.Value)));
                    }
                }
            }
            else if (DeleteVerbs.Contains(verb))
            {
                var named = Record(sent).Properties().Where(p => Regex.IsMatch(p.Name, "^ids?$|Ids?$"))
                    .Select(p => (p.Name, values: (p.Value as JArray ?? new JArray(Str(p.Value).Split(','))).Select(Str).Where(v => v != "").ToList())).ToList();
                lock (records)
                {
                    records.RemoveAll(r => named.Any(n => n.values.Contains(Str(r["id"])) || n.values.Contains(Str(r.GetValue(n.Name, StringComparison.OrdinalIgnoreCase)))));
                }
            }
            else if (verb != null)
            {
                var record = Record(sent);
                lock (records)
                {
                    var id = Str(record["id"]);
                    var same = id == "" ? null : records.FirstOrDefault(r => Str(r["id"]) == id);
                    if (same != null)
                    {
                        same.Merge(record);
                    }
                    else if (AddVerbs.Contains(verb))
                    {
                        record["id"] = id != "" ? id : (records.Select(r => long.TryParse(Str(r["id"]), out var v) ? v : 0).DefaultIfEmpty().Max() + 1).ToString();
                        records.Add(record);
                    }
                }
            }
            return new JObject { ["code"] = "0", ["message"] = "", ["subCode"] = "0", ["subMessage"] = "", ["data"] = data };
        }

        static string Str(JToken token)
        {
            return token?.ToString() ?? "";
        }

        List<JObject> Records(string key)
        {
            lock (_records)
            {
                if (!_records.TryGetValue(key, out var records))
                {
                    _records[key] = records = new List<JObject>();
                }
                return records;
            }
        }

        /// <summary>
        /// 请求去掉 S_Base 公共字段；经典接口的条件在 conditions 里时取 conditions
        /// </summary>
        static JObject Record(JObject sent)
        {
            var record = (JObject)((sent["conditions"] as JObject) ?? sent).DeepClone();
            foreach (var name in BaseFields)
            {
                record.Remove(name);
            }
            return record;
        }

        /// <summary>
        /// 按请求里的页码、页大小（第一个叫 pageNo/pageNum/page/currentPageNo、pageSize/pagesize/rows 的字段，可在 conditions 里）取一页；没有页大小时全给
        /// </summary>
        static JArray Page(List<JObject> records, JObject sent, out int pageNo, out int pageSize, out int totalPages)
        {
            var fields = sent.Descendants().OfType<JProperty>().ToList();
            int Number(string[] names) => fields.Where(p => names.Contains(p.Name)).Select(p => int.TryParse(Str(p.Value), out var v) ? v : 0)
                .FirstOrDefault(v => v > 0);
            lock (records)
            {
                pageNo = Math.Max(Number(PageNoNames), 1);
                pageSize = Number(PageSizeNames);
                if (pageSize == 0)
                {
                    pageSize = Math.Max(records.Count, 1);
                }
                totalPages = (records.Count + pageSize - 1) / pageSize;
                return new JArray(records.Skip((pageNo - 1) * pageSize).Take(pageSize));
            }
        }

        /// <summary>
        /// multipart 正文里 name="file" 那一段的内容
        /// </summary>
        static byte[] FilePart(byte[] body, string contentType)
        {
            var boundary = Encoding.ASCII.GetBytes("\r\n--" + contentType.Split(new[] { "boundary=" }, StringSplitOptions.None)[1].Trim('"'));
            var start = IndexOf(body, Encoding.ASCII.GetBytes("\r\n\r\n"), 0) + 4;
            return body.Skip(start).Take(IndexOf(body, boundary, start) - start).ToArray();
        }

        static int IndexOf(byte[] data, byte[] pattern, int from)
        {
            for (var i = from; i <= data.Length - pattern.Length; i++)
            {
                var j = 0;
                while (j < pattern.Length && data[i + j] == pattern[j]) j++;
                if (j == pattern.Length) return i;
            }
            return -1;
        }

        static byte[] ReadAll(Stream stream)
        {
            var memory = new MemoryStream();
            stream.CopyTo(memory);
            return memory.ToArray();
        }

        static void Reply(HttpListenerContext context, byte[] body, string contentType = "application/octet-stream")
        {
            context.Response.ContentType = contentType;
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }
}

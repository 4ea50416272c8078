/*
 * Prepares shared settings in BaseManager, first at program start and then after login. AppStart
 * runs three loaders in order on a pool thread: server URLs, error codes, then common
 * dictionaries. It stops at the first one that fails. Each loader asks the server first and writes
 * a cache file when it gets data; when the server gives nothing, it reads that file instead.
 * AfterLogin copies the login reply into BaseManager and HIMConfig, loads role marks,
 * qualification and delivery staff before it returns, and fills the brand list later in a
 * callback.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using WelneTia.Logic.ApiClient;
using WelneTia.Model.Contract;
using QuavoTor.Common.Logging;
using QuavoTor.Common.Serializer;
using QuavoTor.Logic.Manager;
using QuavoTor.Model;
using QuavoTor.Model.Contract;
using QuavoTor.Module.IM;

namespace WelneTia.Logic.Manager
{
    /// <summary>
    /// 程序启动与登录后的数据准备
    /// </summary>
    public static class StartupManager
    {
        /// <summary>
        /// 启动任务：服务地址、错误码与字典都已取得（取不到时用上次缓存）时结果为 true；登录在它之后进行
        /// </summary>
        public static Task<bool> AppStartTask { get; private set; }

        /// <summary>
        /// 开始（或重新开始）启动任务
        /// </summary>
        public static Task<bool> AppStart()
        {
            // Each call replaces AppStartTask with a new task. A task started by an earlier call
            // keeps running, but AppStartTask no longer points to it.
            AppStartTask = Task.Factory.StartNew(() =>
            {
                try
                {
                    // && short-circuits, so a failure in LoadServerUrls skips the error-code and
                    // dictionary requests entirely.
                    return LoadServerUrls() && LoadErrorCodes() && LoadCommonDicts();
                }
                catch (Exception ex)
                {
                    // Any exception becomes a false result, so callers waiting on the task see a
                    // plain failure instead of a faulted task.
                    Logger.LogException("程序初始化失败", ex);
                    return false;
                }
            });
            return AppStartTask;
        }

        /// <summary>
        /// 服务地址：HOST 模式取程序设置，NAVI 模式取导航应答（取不到时用上次保存的）
        /// </summary>
        private static bool LoadServerUrls()
        {
            if (Config.ServerMode == Consts.SERVER_MODE_NAVI)
            {
                var result = new W_NaviApiClient().Execute();
                // Here "fetched" means only that JData is non-null, while the other loaders use
                // GotData().
                var fetched = result.JData != null;
                // The raw reply text is both parsed and cached, so the cache file has the same
                // format as a live reply.
                var info = fetched ? result.Info : ReadCache(Config.Path_NaviJson);
                // With no reply and no cache file, info is null, navi stays null and the method
                // returns false.
                var navi = info == null ? null : BaseModel.Create<R_Navi>(info);
                if (navi == null)
                {
                    Logger.LogError("导航地址获取失败：" + result.Msg);
                    return false;
                }
                // The cache is rewritten only from a live reply, never from its own contents.
                if (fetched)
                {
                    WriteCache(Config.Path_NaviJson, info);
                }
                BaseManager.Url_Query = navi.url_query;
                BaseManager.Url_Login = navi.url_login;
                BaseManager.Url_Upload = navi.url_upload;
                BaseManager.Url_MicroService = navi.url_microservice;
                BaseManager.Url_HStore = navi.url_hstore;
                BaseManager.NaviSalt = navi.salt ?? string.Empty;
            }
            else
            {
                // In HOST mode the query, login and upload URLs all point at the same configured
                // host.
                BaseManager.Url_Query = BaseManager.Url_Login = BaseManager.Url_Upload = Config.HostServerUrl;
                BaseManager.Url_MicroService = Config.MsServerUrl;
                BaseManager.Url_HStore = Config.HStoreServerUrl;
                BaseManager.NaviSalt = string.Empty;
            }
            // Success depends only on Url_Query. A NAVI reply without url_query therefore fails
            // even though it parsed.
            return !string.IsNullOrEmpty(BaseManager.Url_Query);
        }

        /// <summary>
        /// 接口错误码（399 CRM_ERROR_CODE）
        /// </summary>
        private static bool LoadErrorCodes()
        {
            var result = new W399ErrorApiClient().Execute();
            Dictionary<string, string> codes = null;
            if (result.GotData())
            {
                codes = new Dictionary<string, string>();
                // A null list gives an empty dictionary, which is still cached and counts as
                // success.
                foreach (var error in result.JData.list ?? new List<Error399>())
                {
                    // The indexer overwrites, so a duplicated errorcode keeps the last
                    // description.
                    codes[error.errorcode] = error.errordesc;
                }
                // This cache holds the serialized dictionary, not the raw reply, so it is read
                // back with DeserializeDictionary.
                WriteCache(Config.Path_ErrorCode, JsonNetSerializer.Serialize(codes));
            }
            else
            {
                var cache = ReadCache(Config.Path_ErrorCode);
                codes = cache == null ? null : JsonNetSerializer.DeserializeDictionary<string, string>(cache);
            }
            if (codes == null)
            {
                Logger.LogError("错误码获取失败：" + result.Msg);
                return false;
            }
            // The whole table is replaced at once. It is never merged with an earlier one.
            BaseManager.ErrorCodes = codes;
            return true;
        }

        /// <summary>
        /// 基础数据字典（901）
        /// </summary>
        private static bool LoadCommonDicts()
        {
            var result = new W901DictApiClient().Execute();
            var fetched = result.GotData();
            var info = fetched ? result.Info : ReadCache(Config.Path_DictJson);
            // As with the server URLs, a missing reply plus a missing cache file leads to the
            // failure return below.
            var dicts = info == null ? null : BaseModel.Create<R901Dict>(info);
            if (dicts == null)
            {
                Logger.LogError("字典获取失败：" + result.Msg);
                return false;
            }
            if (fetched)
            {
                WriteCache(Config.Path_DictJson, info);
            }
            var commonDicts = new Dictionary<string, List<KeyValuePair<string, string>>>();
            // A repeated dictType keeps its last entry. Example: dictType "orderStatus" with
            // values (code "1", value "a") becomes key "orderStatus" → [("1","a")], with values
            // kept in reply order.
            foreach (var dict in dicts.baseDict ?? new BaseDict[0])
            {
                commonDicts[dict.dictType] = (dict.dictValues ?? new DictValue[0])
                    .Select(v => new KeyValuePair<string, string>(v.code, v.value)).ToList();
            }
            BaseManager.CommonDicts = commonDicts;
            return true;
        }

        /// <summary>
        /// 登录成功后：记下用户与令牌，取角色标记、资质、配送人，并开始加载渠道与品牌
        /// </summary>
        public static void AfterLogin(R102Login info, string usr, string pwd)
        {
            // Only the first customer is used; an empty or null customer list throws here.
            var customer = info.customer[0];
            BaseManager.Token = info.token;
            BaseManager.Username = usr;
            BaseManager.Password = pwd;
            BaseManager.CustomerId = customer.customerId;
            BaseManager.DealerId = customer.orgId;
            BaseManager.CurrentUserStoreName = customer.storename;
            // The landline number is preferred; mobile is used only when telephone is null or
            // empty.
            BaseManager.DealerTelephone = string.IsNullOrEmpty(customer.telephone) ? customer.mobile : customer.telephone;
            BaseManager.UserPeople = customer.lastName;
            BaseManager.MainBrands = customer.brandcode;
            // 惠聊账号，打开聊天时用它登录
            HIMConfig.Username = customer.imuser;
            HIMConfig.Password = customer.impwd;

            // Both calls are synchronous, so AfterLogin blocks until the role and qualification
            // requests finish.
            LoadAccessRights(false, null);
            CheckQuality(false);
            // A null result becomes an empty list, so readers never see null here.
            BaseManager.DeliverManlist = EmployeeManager.QueryDeliverManList() ?? new List<Employee>();
            // The brand list is set later in the callback, so BrandList may still hold its old
            // value right after AfterLogin returns.
            SalesChannelManager.GetChannelBrands(channels =>
            {
                // Brands of all channels are flattened and de-duplicated by brandCode, keeping the
                // first one seen. Example: channel A {X,Y} and channel B {Y,Z} give X,Y,Z. A null
                // channel list sets BrandList to null.
                BaseManager.BrandList = channels?.SelectMany(c => c.brandList ?? new Brand[0])
                    .GroupBy(b => b.brandCode).Select(g => g.First()).ToList();
            });
        }

        /// <summary>
        /// 取角色标记（968），决定二分商、镇镇通与平台分销的菜单；isAsync 为 false 时在当前线程取完再返回
        /// </summary>
        public static void LoadAccessRights(bool isAsync, Action<bool> onLoaded)
        {
            var client = new W968RoleMarkQueryApiClient();
            // The same apply delegate serves both the synchronous and the asynchronous path, so
            // the flags are set identically either way.
            Action<R_InfoResult<R968RoleMark>> apply = res =>
            {
                if (res.GotData())
                {
                    var role = res.JData.role;
                    // A null role sets both title flags to false. A failed request leaves all
                    // three flags unchanged.
                    BaseManager.IsDst = role?.title == Consts.Param_RoleType_DstDealer;
                    BaseManager.IsVtc = role?.title == Consts.Param_RoleType_VtcDealer;
                    BaseManager.IsPlatformDealer = role?.mark == Consts.Param_RoleType_PlatformDealer;
                }
                // onLoaded is told whether data arrived, and it is called even on failure.
                onLoaded?.Invoke(res.GotData());
            };
            if (isAsync)
            {
                client.ExecuteAsync(apply);
            }
            else
            {
                apply(client.Execute());
            }
        }

        /// <summary>
        /// 取供货者资质声明（905）：资质信息与监制单位都有时算已提交
        /// </summary>
        public static void CheckQuality(bool isAsync)
        {
            // IsQuery makes this call only read the declaration.
            var client = new W905QualificationApiClient() { IsQuery = true };
            Action<R_InfoResult<R905Quali>> apply = res =>
            {
                if (res.GotData())
                {
                    BaseManager.QualificationInfo = res.JData.qualificationInfo;
                    BaseManager.Authority = res.JData.authority;
                    // Both strings must be non-empty to count as passed. A failed request keeps
                    // the previous values.
                    BaseManager.CheckQualipassed = !string.IsNullOrEmpty(BaseManager.QualificationInfo) && !string.IsNullOrEmpty(BaseManager.Authority);
                }
            };
            if (isAsync)
            {
                client.ExecuteAsync(apply);
            }
            else
            {
                apply(client.Execute());
            }
        }

        /// <summary>
        /// 最小起订金额（988）：amount 为 null 时只查询
        /// </summary>
        public static void UpdateMinOrderAmount(string amount, Action<bool, string, R988MinOrderAmount> resultAction)
        {
            var client = new W988MinOrderAmountApiClient();
            client.Conditions.minOrderAmount = amount;
            // resultAction may be null. It receives the success flag, the server message and the
            // reply data once the async call completes.
            client.ExecuteAsync(res => resultAction?.Invoke(res.GotData(), res.Msg, res.JData));
        }

        private static string ReadCache(string file)
        {
            // A missing file gives null. Read errors are not caught here and reach the caller.
            return File.Exists(file) ? File.ReadAllText(file) : null;
        }

        private static void WriteCache(string file, string text)
        {
            try
            {
                // The folder is created first because WriteAllText does not create missing
                // directories.
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                File.WriteAllText(file, text);
            }
            catch (IOException ex)
            {
                // Only IOException is caught. Other exceptions reach the calling loader and,
                // through it, the catch in AppStart.
                Logger.LogException("缓存写入失败：" + file, ex);
            }
        }
    }
}

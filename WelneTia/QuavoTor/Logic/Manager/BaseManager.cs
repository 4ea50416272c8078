/*
 * Holds process-wide state in static properties: service addresses, the logged-in user, role
 * flags, error codes, dictionaries and cached lists, all readable and writable from anywhere.
 * Request builders read Token, CustomerId and DealerId when a request is created, and RemakeUrl
 * takes its host from Url_Query, so these must be set before those calls for the values to take
 * effect. The two dictionary getters return copies, so callers can edit the lists they get back
 * without touching the shared data. The local dictionary file is read once and then served from
 * memory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using QuavoTor.Common.Serializer;
using QuavoTor.Service.Printer;
using WelneTia.Model.Contract;

namespace QuavoTor.Logic.Manager
{
    /// <summary>
    /// 运行期共享数据：服务地址、登录用户、角色标记、字典
    /// </summary>
    public static partial class BaseManager
    {
        #region 服务地址
        /// <summary>
        /// RemakeUrl substitutes the scheme, host and port of this value for the host placeholder;
        /// a null or relative value makes that substitution an empty string.
        /// </summary>
        public static string Url_Query { get; set; }
        public static string Url_Login { get; set; }
        public static string Url_Upload { get; set; }
        public static string Url_MicroService { get; set; }
        public static string Url_HStore { get; set; }

        /// <summary>
        /// 报文密钥的盐值：HOST 模式为空，NAVI 模式取导航应答
        /// </summary>
        public static string NaviSalt { get; set; } = string.Empty;
        #endregion

        #region 登录用户
        /// <summary>
        /// S_Base.Create copies this into each new request's token field when the request is built,
        /// so a request built before login keeps whatever value was here at that moment.
        /// </summary>
        public static string Token { get; set; }
        public static string Username { get; set; }
        public static string Password { get; set; }
        public static string UnLoginUsername { get; set; }
        public static string UserRole { get; set; }
        public static string UserPeople { get; set; }
        /// <summary>
        /// S_Base_With_CustomerInfo's field initializers copy this and CustomerId when such a
        /// request is constructed; later changes don't reach requests already built.
        /// </summary>
        public static string DealerId { get; set; }
        public static string CustomerId { get; set; }
        public static string CurrentUserStoreName { get; set; }
        public static string DealerTelephone { get; set; }
        public static string MainBrands { get; set; }
        public static string QualificationInfo { get; set; }
        public static string Authority { get; set; }
        #endregion

        #region 角色标记
        public static bool IsDst { get; set; }
        public static bool IsVtc { get; set; }
        public static bool IsWarehouse { get; set; }
        public static bool IsBRATENEX { get; set; }
        public static bool IsHasVoucher { get; set; }
        public static bool IsPlatformDealer { get; set; }
        public static bool CheckQualipassed { get; set; }
        public static bool HasWebDevTools { get; set; }
        #endregion

        /// <summary>
        /// 接口错误码与说明
        /// </summary>
        public static Dictionary<string, string> ErrorCodes { get; set; } = new Dictionary<string, string>();

        #region 字典
        /// <summary>
        /// 服务端字典（901）：字典类型 → (code, value)
        /// </summary>
        public static Dictionary<string, List<KeyValuePair<string, string>>> CommonDicts { get; set; } = new Dictionary<string, List<KeyValuePair<string, string>>>();

        /// <summary>
        /// 服务端字典的一份拷贝；没有该类型时为空列表
        /// </summary>
        public static List<KeyValuePair<string, string>> GetCommonDict(string dictType)
        {
            // Returns a new list built from the stored one, so adding or removing items in the
            // result leaves CommonDicts unchanged; a null dictType makes the Dictionary lookup
            // throw ArgumentNullException.
            return CommonDicts.TryGetValue(dictType, out var dict) ? dict.ToList() : new List<KeyValuePair<string, string>>();
        }

        /// <summary>
        /// Null until the first GetLocalCommonDict call fills it; after that the file is not read
        /// again.
        /// </summary>
        private static Dictionary<string, List<KeyValuePair<string, string>>> _localCommonDicts;

        /// <summary>
        /// 本地字典（程序目录 Resource/data/LocalDict.json）的一份拷贝；没有该类型时为空列表
        /// </summary>
        public static List<KeyValuePair<string, string>> GetLocalCommonDict(string dictType)
        {
            // Lazy load: if ReadAllText or deserialization throws, the field stays null and the
            // next call tries the file again.
            if (_localCommonDicts == null)
            {
                var file = Path.Combine(Config.ExeFolder, "Resource", "data", "LocalDict.json");
                var dicts = JsonNetSerializer.DeserializeDictionary<string, Dictionary<string, string>>(File.ReadAllText(file));
                // Each inner code → value dictionary becomes a list of pairs, so the local and
                // server getters return the same shape.
                _localCommonDicts = dicts.ToDictionary(d => d.Key, d => d.Value.ToList());
            }
            return _localCommonDicts.TryGetValue(dictType, out var dict) ? dict.ToList() : new List<KeyValuePair<string, string>>();
        }
        #endregion

        #region 缓存数据
        /// <summary>
        /// Unlike DeliverManlist, these cache lists start null and stay null until something
        /// assigns them, so readers have to check for null.
        /// </summary>
        public static List<Prod931> FullProdList { get; set; }
        public static List<Channel> ChannelList { get; set; }
        public static List<Brand> BrandList { get; set; }
        /// <summary>
        /// 门店列表取得的全部门店，门店选择与按渠道发券用它
        /// </summary>
        public static List<WelneTia.Model.Bindable.ShowStoreModel> FullStoreList { get; set; }
        /// <summary>
        /// 优惠券列表最近取得的一页模板，查看优惠券时按它还原不可叠加的券
        /// </summary>
        public static List<WelneTia.Model.Bindable.ShowCouponRefactorModel> FullCouponList { get; set; }
        public static List<Employee> Employeelist { get; set; }
        public static List<Employee> DeliverManlist { get; set; } = new List<Employee>();
        public static List<KeyValuePair<int, string>> DealerSrList { get; set; }
        public static List<PrintTemplateModel> PrintTemplateList { get; set; }
        #endregion

        /// <summary>
        /// 读 XML 文件；文件不存在时为默认值
        /// </summary>
        public static T GetXMLByFile<T>(string file)
        {
            // A missing file is not an error: the caller gets default(T), which is null for
            // reference types.
            if (!File.Exists(file))
            {
                return default(T);
            }
            // Disposing the reader closes the file even when Deserialize throws on malformed XML;
            // the exception still reaches the caller.
            using (var reader = new StreamReader(file))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
        }

        #region 网页地址
        /// <summary>
        /// 替换网页地址中的占位符：{H5HostDomain} 为查询服务所在的站点，{H5_APP_ADDRESS_URL}、{H5_PC_ADDRESS_URL} 取程序设置
        /// </summary>
        public static string RemakeUrl(string url)
        {
            // Null and empty input come back unchanged instead of going through Replace.
            if (string.IsNullOrEmpty(url))
            {
                return url;
            }
            var host = Uri.TryCreate(Url_Query, UriKind.Absolute, out var query) ? query.GetLeftPart(UriPartial.Authority) : string.Empty;
            // The replacements run in sequence, each on the result of the one before; a null
            // setting value passed to Replace removes that placeholder.
            return url.Replace(Config.H5_HOST_DEMAIN, host)
                .Replace(Config.H5_APP_ADDRESS_URL, Config.H5AppAddressUrl)
                .Replace(Config.H5_PC_ADDRESS_URL, Config.H5PcAddressUrl);
        }

        /// <summary>
        /// 模板页：程序自带的网页（Config.LocalH5File）打开该模板
        /// </summary>
        public static string RemakeTemplatePageUrl(string template)
        {
            // AbsoluteUri turns the local file path into a file: URI, and the template is appended
            // after '#/' as a hash route, so template 'coupon' ends in '#/coupon'. A relative
            // LocalH5File makes the Uri constructor throw.
            return new Uri(Config.LocalH5File).AbsoluteUri + "#/" + template;
        }
        #endregion
    }
}

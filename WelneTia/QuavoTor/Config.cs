/*
 * Gathers the client's static settings: identity strings, server addresses read through
 * CommonHelper.GetSettings during static initialisation, and file and folder paths under either
 * the per-user folder or the executable folder. Static fields are evaluated once, while the
 * properties rebuild their path, or reload the local config, on every read. LocalConfig loads or
 * creates user.config inside UserFolder, so DefaultExportFolder goes through that file each time
 * it is read. UserFolder is named after Application.CompanyName, and Logger's folder is built from
 * it.
 */
using Microsoft.Win32;
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using QuavoTor.Common.Logging;
using QuavoTor.Common.Utility;

namespace QuavoTor
{
    public class Config
    {
        #region -- 环境初始化 --

        /// <summary>
        /// 本地配置管理器
        /// </summary>
        public static CustomConfig LocalConfig
        {
            get
            {
                // Not cached: each access calls LoadOrCreateFile again rather than keeping one
                // instance.
                return CustomConfig.LoadOrCreateFile(UserConfigFile);
            }
        }

        /// <summary>客户端程序版本</summary>
        public static string AppVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString(3);

        /// <summary>客户端程序平台</summary>
        public static string AppPlatform = "crme_winretaildealer";

        /// <summary> 客户端程序分组 </summary>
        public static string AppGrp = "winretaildealer";

        /// <summary> CRM-产品要求-应用名称 </summary>
        public static string Project = "惠经商";

        /// <summary> 安装客户端名称:经销商安装版 </summary>
        public static string AppName = "经销商安装版";

        /// <summary> 请求客户端UserAgent </summary>
        public static string UserAgent = "Microsoft-WebClient/.Net4;wincrm;synebex;crme_winretaildealer";

        /// <summary>设备编码</summary>
        public static string DeviceId = CommonHelper.GetSettings("DEVICE_ID");

        /// <summary>项目应用秘钥</summary>
        public static string AppKey = "YOUR_APP_KEY";

        /// <summary>
        /// True only when the setting is exactly "1"; any other returned value, null included,
        /// leaves it false.
        /// </summary>
        public static bool IsEnableHim = CommonHelper.GetSettings("IS_ENABLED_HIM") == "1";

        /// <summary>服务器模式： **</summary>
        public static string ServerMode = CommonHelper.GetSettings("SERVER_MODE");
        /// <summary>
        /// Each address is read once during static initialisation, not on each use.
        /// </summary>
        public static string HostServerUrl = CommonHelper.GetSettings("HOST_SERVER_URL");
        public static string NaviServerUrl = CommonHelper.GetSettings("NAVI_SERVER_URL");
        public static string DrpServerUrl = CommonHelper.GetSettings("DRP_HOST_SERVER_URL");
        public static string HdhServerUrl = CommonHelper.GetSettings("HDH_HOST_SERVER_URL");
        public static string CdnServerUrl = CommonHelper.GetSettings("CDN_HOST_SERVER_URL");
        public static string BRATENEXServerUrl = CommonHelper.GetSettings("BRATENEX_HOST_SERVER_URL");

        /// <summary> MS地址 </summary>
        public static string MsServerUrl = CommonHelper.GetSettings("MS_HOST_SERVER_URL");

        /// <summary>货啦吧地址</summary>
        public static string HqbServerUrl = CommonHelper.GetSettings("HQB_HOST_SERVER_URL");

        /// <summary>H小店地址</summary>
        public static string HStoreServerUrl = CommonHelper.GetSettings("HStore_HOST_SERVER_URL");

        /// <summary>H5 app 访问地址版本</summary>
        public static string H5AppAddressUrl = CommonHelper.GetSettings("H5_APP_ADDRESS_URL");

        /// <summary>H5 pc 访问地址版本</summary>
        public static string H5PcAddressUrl = CommonHelper.GetSettings("H5_PC_ADDRESS_URL");

        /// <summary>
        /// A const, so its value is compiled into every assembly that reads it.
        /// </summary>
        public const string MYGRADE_IDENTITY = "6edba1d1-8def-47d7-8f85-32ee40aa5310";

        /// <summary>
        /// 客户端本地数据文件设置
        /// </summary>
        public static string DefaultExportFolder
        {
            get
            {
                // Falls back to the user's Documents folder only when the stored value is null; an
                // empty string is returned as it is.
                return LocalConfig.GetConfigValue(Consts.App_DefaultExportFolder) ?? Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            }
        }

        private static Assembly _CurrentAssembly = null;
        public static Assembly CurrentAssembly
        {
            get
            {
                // Loaded by name on first read and kept afterwards; Assembly.Load throws if no
                // assembly with that name can be found.
                if (_CurrentAssembly == null)
                {
                    _CurrentAssembly = Assembly.Load(new AssemblyName("WelneTia"));
                }
                return _CurrentAssembly;
            }
        }

        /// <summary> 客户端程序运行路径</summary>
        public static string ExeFolder = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>
        /// 客户端程序本地私有化文件
        /// </summary>
        public static string UserFolder = Path.Combine(Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), Application.CompanyName);
        /// <summary>
        /// Path properties combine UserFolder on each read, so they follow UserFolder if that field
        /// is reassigned.
        /// </summary>
        public static string UserConfigFile
        {
            get { return Path.Combine(UserFolder, "user.config"); }
        }

        public static string CefFolder
        {
            get { return Path.Combine(UserFolder, "CefCache"); }
        }

        public static string HIMCacheFolder
        {
            get { return Path.Combine(UserFolder, "HIMCache"); }
        }

        /// <summary> 打印模板列表 </summary>
        public static string UserPrintListFile
        {
            // Print templates and the local web page sit under the install folder, while user data
            // files sit under UserFolder.
            get { return Path.Combine(Config.ExeFolder, @"Resource\data\PrintTemplateList.xml"); }
        }

        /// <summary>打印模板列表安装包存放位置 </summary>
        public static string UserPrintTemplateFolder
        {
            // The trailing backslash lets callers append a file name directly.
            get { return Path.Combine(Config.ExeFolder, @"Resource\data\"); }
        }

        public static string LocalH5File
        {
            get { return Path.Combine(Config.ExeFolder, @"Resource\web\index.html"); }
        }

        /// <summary> H5导航本地保存文件位置 </summary>
        public static string Path_NaviJson
        {
            // The JSON data files are kept per user, so each Windows account has its own copies.
            get { return Path.Combine(UserFolder, "navi.json"); }
        }

        /// <summary>WebApi错误码</summary>
        public static string Path_ErrorCode
        {
            get { return Path.Combine(UserFolder, @"errorcode.json"); }
        }

        /// <summary>Emoji Code</summary>
        public static string Path_EmojiCode
        {
            get { return Path.Combine(UserFolder, @"emoji.json"); }
        }

        public static string Path_DictJson
        {
            get { return Path.Combine(UserFolder, @"dict901.json"); }
        }

        public static string Path_StoreJson
        {
            get { return Path.Combine(UserFolder, @"test.txt"); }
        }

        #endregion

        public static string Url_DownloadWindowsXP_KB971276_v3_x86_ENU = "http://cdn.dealer-app.example/files/winretaildealer/170626/WindowsXP-KB971276-v3-x86-ENU.exe";

        /// <summary>
        ///  升级程序下载URL
        /// </summary>
        public static string UpdateServerUrl = "http://cdn.dealer-app.example/files/winretailsaler/171212/Updater.exe";

        #region -- Link --

        /// <summary>
        /// 收集支付看到的生成二维码内容链接 
        /// </summary>
        public const string Link_QR_OrderId = "http://h.dealer-app.example/p?o={0}";

        #endregion

        #region -- 参数 --
        /// <summary>
        /// 用户请求域名
        /// </summary>
        public const string H5_HOST_DEMAIN = "{H5HostDomain}";

        /// <summary>
        /// wap主页访问地址
        /// </summary>
        public const string H5_APP_ADDRESS_URL = "{H5_APP_ADDRESS_URL}";

        /// <summary>
        /// pc主页访问地址
        /// </summary>
        public const string H5_PC_ADDRESS_URL = "{H5_PC_ADDRESS_URL}";

        #endregion
    }
}

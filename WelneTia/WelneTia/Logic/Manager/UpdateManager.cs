/*
 * Asks the server for the list of published versions, compares the highest one with the running
 * version, and decides whether an upgrade is compulsory. To upgrade, it downloads the updater
 * program into the user folder and starts it with this program's folder as its argument.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using QuavoTor;
using QuavoTor.Common.Logging;
using WelneTia.Logic.ApiClient;
using WelneTia.Model.Contract;

namespace WelneTia.Logic.Manager
{
    /// <summary>
    /// 升级：服务端（399 WR_APP_UPDATE）给出升级包的最新版本号；升级时下载升级程序（Config.UpdateServerUrl 的 Updater.exe）到用户目录，由它完成升级
    /// </summary>
    public static class UpdateManager
    {
        /// <summary>
        /// 取服务端的最新版本；比 localVersion 新时返回 true
        /// </summary>
        public static bool CheckUpdate(out UpdateInfo latest, Version localVersion)
        {
            latest = null;
            var result = new W399UpdateInfoApiClient().Execute();
            if (!result.GotData())
            {
                Logger.LogError("检查更新失败：" + result.Msg);
                return false;
            }
            Version ver;
            // Entries whose ver does not parse are dropped before sorting. Version compares
            // numerically: "1.2.0", "1.10.0" and "abc" yield 1.10.0.
            latest = result.JData.list?.Where(p => Version.TryParse(p.ver, out ver)).OrderByDescending(p => new Version(p.ver)).FirstOrDefault();
            // An equal version returns false, so only a strictly newer one counts.
            return latest != null && new Version(latest.ver) > localVersion;
        }

        /// <summary>
        /// 主版本号升高时必须升级
        /// </summary>
        public static bool ForceUpdate(UpdateInfo info)
        {
            // Only the major part is compared: 2.0 against 1.9.9 forces an upgrade, 1.9 against
            // 1.2 does not. A version that does not parse throws.
            return new Version(info.ver).Major > new Version(Config.AppVersion).Major;
        }

        /// <summary>
        /// 下载并启动升级程序，参数为本程序所在目录
        /// </summary>
        public static void UpdateApp(UpdateInfo info)
        {
            try
            {
                var file = Path.Combine(Config.UserFolder, Consts.UpdateName);
                Directory.CreateDirectory(Config.UserFolder);
                using (var client = new WebClient())
                {
                    // Any file already at that path is overwritten by the download.
                    client.DownloadFile(Config.UpdateServerUrl, file);
                }
                Logger.LogInfo("升级到 " + info.ver);
                // The trailing backslash is trimmed because a backslash just before the closing
                // quote would escape it on the Windows command line.
                Process.Start(file, "\"" + Config.ExeFolder.TrimEnd('\\') + "\"");
            }
            catch (Exception ex)
            {
                // All errors are logged and swallowed; the caller gets no signal that the upgrade
                // did not start.
                Logger.LogException("升级失败", ex);
            }
        }
    }
}

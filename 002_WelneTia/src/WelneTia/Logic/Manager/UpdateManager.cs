using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using QuavoTor;
using QuavoTor.Common.Logging;
using WelneTia.Model.Contract;

namespace WelneTia.Logic.Manager
{
    /// <summary>
    /// 升级：升级程序（Config.UpdateServerUrl 的 Updater.exe）带着最新版本号，下载到用户目录后由它完成升级
    /// </summary>
    public static class UpdateManager
    {
        /// <summary>
        /// 下载升级程序，取它的版本号；比 localVersion 新时返回 true
        /// </summary>
        public static bool CheckUpdate(out UpdateInfo latest, Version localVersion)
        {
            latest = null;
            try
            {
                var file = Path.Combine(Config.UserFolder, Consts.UpdateName);
                Directory.CreateDirectory(Config.UserFolder);
                using (var client = new WebClient())
                {
                    client.DownloadFile(Config.UpdateServerUrl, file);
                }
                latest = new UpdateInfo { ver = FileVersionInfo.GetVersionInfo(file).FileVersion, file = file };
                return new Version(latest.ver) > localVersion;
            }
            catch (Exception ex)
            {
                Logger.LogException("检查更新失败", ex);
                return false;
            }
        }

        /// <summary>
        /// 主版本号升高时必须升级
        /// </summary>
        public static bool ForceUpdate(UpdateInfo info)
        {
            return new Version(info.ver).Major > new Version(Config.AppVersion).Major;
        }

        /// <summary>
        /// 启动升级程序，参数为本程序所在目录
        /// </summary>
        public static void UpdateApp(UpdateInfo info)
        {
            Process.Start(info.file, "\"" + Config.ExeFolder.TrimEnd('\\') + "\"");
        }
    }
}

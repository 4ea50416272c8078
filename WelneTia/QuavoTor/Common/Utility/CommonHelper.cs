/*
 * Shared static helpers: UI-thread dispatch through a stored SynchronizationContext, appSettings
 * reads and writes against the executable's config file, and a quick network check. InvokeOnUI is
 * synchronous, so callers block until the action has run.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading;
using System.Threading.Tasks;

namespace QuavoTor.Common.Utility
{
    /// <summary>
    /// 通用帮助：程序配置文件、界面线程、网络状态
    /// </summary>
    public static class CommonHelper
    {
        /// <summary>
        /// 界面线程的同步上下文，程序启动时记录；为空时回调在当前线程执行
        /// </summary>
        public static SynchronizationContext UIContext { get; set; }

        public static void InvokeOnUI(Action action)
        {
            var context = UIContext;
            // Runs inline when no context was recorded or the caller is already on it, avoiding a
            // Send to its own context.
            if (context == null || context == SynchronizationContext.Current)
            {
                action();
            }
            else
            {
                context.Send(_ => action(), null);
            }
        }

        /// <summary>
        /// 等 delayMs 毫秒后在界面线程执行
        /// </summary>
        public static void InvokeOnUI(Action action, int delayMs)
        {
            // Returns at once; the continuation runs on a pool thread after the delay and then
            // marshals to the UI thread.
            Task.Delay(delayMs).ContinueWith(_ => InvokeOnUI(action));
        }

        /// <summary>
        /// 程序配置文件（appSettings）中的设置
        /// </summary>
        public static string GetSettings(string name)
        {
            return ConfigurationManager.AppSettings[name];
        }

        public static string GetConfigFromFile(string key)
        {
            var config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            // Reads the file fresh instead of the cached section; a missing key gives null.
            return config.AppSettings.Settings[key]?.Value;
        }

        public static void SaveConfigToFile(string key, string value)
        {
            var config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            // Removing first leaves the key holding only the new value, whether or not it existed
            // before.
            config.AppSettings.Settings.Remove(key);
            config.AppSettings.Settings.Add(key, value);
            config.Save(ConfigurationSaveMode.Modified);
            // Drops the cached section, so GetSettings sees the saved value.
            ConfigurationManager.RefreshSection("appSettings");
        }

        /// <summary>
        /// 有可用的网络连接（本机回环也算，本机服务经它访问）
        /// </summary>
        public static bool GetNetworkStatus()
        {
            // A loopback interface counts whatever its status, so this is true whenever one
            // exists.
            return NetworkInterface.GetAllNetworkInterfaces().Any(n => n.OperationalStatus == OperationalStatus.Up
                || n.NetworkInterfaceType == NetworkInterfaceType.Loopback);
        }
    }
}

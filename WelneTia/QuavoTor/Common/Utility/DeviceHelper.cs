/*
 * Collects descriptive text about the local machine through static properties of DeviceHelper:
 * network adapter address, BIOS serial, OS version and language, disks, memory, CPU, printers,
 * paper sizes and the WebBrowser control version. The static constructor runs one WMI query for
 * physical memory and one for processors, and keeps their result collections in WmiDict. It sets
 * _WmiInitSuccess only when both queries succeed, and MacAddr, CpuInfo and PrintDriverInfo check
 * that flag before they use WMI. Several results are cached in static fields after the first
 * successful read. Failures inside the properties' try blocks are logged through Logger and become
 * null, an empty string or a fixed failure text. VAV_MDDFM_MEM supplies the memory load percentage
 * through GlobalMemoryStatus.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Management;
using System.Net.NetworkInformation;
using System.Printing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using QuavoTor.Common.Logging;

namespace QuavoTor.Common.Utility
{
    /// <summary>
    /// 设备信息辅助类
    /// </summary>
    public class DeviceHelper
    {
        /// <summary>
        /// These are lazy caches for IeVersionInfo, MacAddr, CpuInfo and OSVersion; while one of
        /// them is null, its property tries the read again. _bios_serialnumber is instead
        /// overwritten on every BIOSSerialNumber call that succeeds, and keeps its last value when
        /// a call fails.
        /// </summary>
        private static string _Ie_Version = null;
        private static string _mac_address = null;
        private static string _bios_serialnumber = null;
        private static string _cpu_info = null;
        private static string _os_version = null;
        /// <summary>
        /// This is set only after both startup WMI queries succeed. While it is false, MacAddr
        /// falls back to NetworkInterface, CpuInfo returns null and PrintDriverInfo returns an
        /// empty string.
        /// </summary>
        private static bool _WmiInitSuccess = false;

        /// <summary>
        /// WMI管理器
        /// </summary>
        private static Dictionary<string, ManagementObjectCollection> WmiDict = new Dictionary<string, ManagementObjectCollection>();

        /// <summary>
        /// WMI类型枚举
        /// </summary>
        private enum WmiType
        {
            /// <summary>
            /// Each member name is used verbatim as the WMI class in the static constructor's
            /// SELECT query and as the WmiDict key, so renaming a member changes the query and the
            /// lookups in MemoryInfo and CpuInfo.
            /// </summary>
            Win32_PhysicalMemory,
            Win32_Processor
        }

        /// <summary>
        /// 静态构造函数
        /// </summary>
        static DeviceHelper()
        {
            try
            {
                //初始化全局Wmi对象
                foreach (var name in Enum.GetNames(typeof(WmiType)))
                {
                    // Get() returns the result collection, which is stored in WmiDict so that
                    // MemoryInfo and CpuInfo can enumerate it on each call.
                    var doc = new ManagementObjectSearcher("SELECT * FROM " + name).Get();
                    WmiDict.Add(name, doc);
                }
                // This line is reached only if every query succeeded. An exception in the second
                // query skips it, leaves the flag false, and leaves the first collection in
                // WmiDict.
                _WmiInitSuccess = true;
                // Reading the property fills _Ie_Version now, but only if the thread running the
                // static constructor is not a background thread. An exception from the WebBrowser
                // control is logged by the catch below under the WMI message, while
                // _WmiInitSuccess is already true.
                var version = IeVersionInfo;//初始化IE版本
            }
            catch (Exception ex)
            {
                Logger.LogException("WMI访问失败~可能是服务没开启或损坏！", ex);
            }
        }

        /// <summary>
        /// 设备唯一ID
        /// </summary>
        public static string DeviceId
        {
            get
            {
                // The device ID is simply the MAC address, so it inherits MacAddr's caching and
                // can be null when no address was found.
                return MacAddr;
            }
        }

        /// <summary>
        /// 是否windows64位系统
        /// </summary>
        public static bool IsSys64
        {
            get
            {
                return Environment.Is64BitOperatingSystem;
            }
        }

        /// <summary>
        /// 网卡硬件地址
        /// </summary>
        public static string MacAddr
        {
            get
            {
                try
                {
                    if (_mac_address == null)
                    {
                        if (_WmiInitSuccess)
                        {
                            var query = new ManagementClass("Win32_NetworkAdapterConfiguration");
                            foreach (ManagementObject mo in query.GetInstances())
                            {
                                // IPEnabled is compared as text, so only adapters whose flag
                                // renders as "True" qualify. The first such adapter in enumeration
                                // order supplies the address, and the loop stops there.
                                if (mo["IPEnabled"].ToString() == "True")
                                {
                                    _mac_address = mo["MacAddress"].ToString();
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // Without WMI, the first interface reported is used, whatever its type
                            // or state, and its hex address is reformatted into colon-separated
                            // pairs.
                            var firstInterface = NetworkInterface.GetAllNetworkInterfaces().FirstOrDefault();
                            if (firstInterface != null)
                            {
                                var sb = new StringBuilder();
                                var str = firstInterface.GetPhysicalAddress().ToString();
                                // A colon is appended after every two characters, so 001A2B3C4D5E
                                // becomes 00:1A:2B:3C:4D:5E: and the trailing colon is then
                                // trimmed. An empty physical address yields an empty string, which
                                // is cached because it is not null.
                                for (int i = 0; i < str.Length; i += 2)
                                {
                                    sb.Append(new string(str.Skip(i).Take(2).ToArray()));
                                    sb.Append(":");
                                }
                                _mac_address = sb.ToString().Trim(':');
                            }
                        }
                       
                    }
                }
                catch (Exception ex)
                {

                    Logger.LogException("Mac地址获取失败", ex);
                }               
                // When no adapter matched or an exception was caught, _mac_address stays null and
                // the lookup runs again on the next call.
                return _mac_address;
            }
        }

        /// <summary>
        /// BIOS序列号
        /// </summary>
        public static string BIOSSerialNumber
        {
            get
            {
                try
                {

                    ManagementClass mc = new ManagementClass("Win32_BIOS");
                    ManagementObjectCollection moc = mc.GetInstances();
                    string strBiosId = null;
                    // Only the first Win32_BIOS instance is read. If there are no instances,
                    // strBiosId stays null and replaces any earlier value.
                    foreach (ManagementObject mo in moc)
                    {
                        strBiosId = mo.Properties["SerialNumber"].Value.ToString();
                        break;
                    }
                    _bios_serialnumber = strBiosId;
                }
                catch (Exception ex)
                {
                    Logger.LogException("Mac地址获取失败", ex);
                }
                return _bios_serialnumber;
            }
        }

        /// <summary>
        /// 计算机网络名称
        /// </summary>
        public static string MachineName
        {
            get
            {
                return Environment.MachineName;
            }
        }

        /// <summary>
        /// 操作系统当前语言名称
        /// </summary>
        public static string OSCNLanguage
        {
            get
            {
                return CultureInfo.InstalledUICulture.NativeName;
            }
        }

        /// <summary>
        /// 操作系统当前语言环境编号
        /// </summary>
        public static string OSLanguage
        {
            get
            {
                // The culture name is converted to underscore form, so zh-CN becomes zh_CN.
                return CultureInfo.InstalledUICulture.Name.Replace("-", "_");
            }
        }

        /// <summary>
        /// 操作系统版本信息
        /// </summary>
        public static string OSVersion
        {
            get
            {
                if (_os_version == null)
                {
                    try
                    {
                        // If OpenSubKey returns null, the exception that follows is caught and
                        // logged, and _os_version stays null so the next call retries. Missing
                        // values format as empty text around the dash, as in "Windows 10
                        // Pro-19045".
                        RegistryKey key = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows NT\CurrentVersion");
                        _os_version = string.Format("{0}-{1}", key.GetValue("ProductName"), key.GetValue("CurrentBuildNumber"));
                    }
                    catch (Exception ex)
                    {
                        Logger.LogException("获取系统版本信息失败", ex);
                    }
                }
                return _os_version;
            }
        }

        /// <summary>
        /// 硬盘信息
        /// </summary>
        public static string HardDiskInfo
        {
            get
            {
                // GetDrives is called before the try, so an exception from it reaches the caller
                // instead of being logged.
                DriveInfo[] drives = DriveInfo.GetDrives();
                StringBuilder sb = new StringBuilder();
                try
                {
                    foreach (var item in drives)
                    {
                        // Drives that are not ready, such as an empty optical drive, are skipped.
                        if (item.IsReady)
                        {
                            // Sizes are converted from bytes to MB as doubles. The percentage is
                            // free divided by total times 100, shown with two decimals, and the MB
                            // figures are truncated by the long casts. For example, a 100 GB NTFS
                            // drive with 25 GB free gives "C:\:NTFS/102400MB/25600MB/25.00%可用;".
                            var total_size = item.TotalSize / 1024.0 / 1024.0;
                            var free_size = item.TotalFreeSpace / 1024.0 / 1024.0;
                            sb.AppendFormat("{0}:{2}/{3}MB/{4}MB/{1}%可用;\n", item.Name, string.Format("{0:F2}", free_size / total_size * 100),
                                item.DriveFormat, (long)total_size, (long)free_size);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Lines built before the failure are kept, and the failure text is appended
                    // after them.
                    sb.Append("无法获取");
                    Logger.LogException("获取硬盘信息失败", ex);
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// 内存信息
        /// </summary>
        public static string MemoryInfo
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                try
                {
                    long TotalMemory = 0;
                    int i = 1;
                    // This enumerates the memory collection cached at startup. If that query
                    // failed, the key is absent, the indexer throws, and the catch appends the
                    // failure text.
                    foreach (var mo in WmiDict[WmiType.Win32_PhysicalMemory.ToString()])
                    {
                        sb.AppendLine("内存" + i + "频率:" + mo["ConfiguredClockSpeed"] + ";");
                        // Capacity is summed in bytes and shown in MB by two integer divisions, so
                        // two modules of 8589934592 bytes give 16384MB.
                        TotalMemory += Convert.ToInt64(mo["Capacity"]);
                        i++;
                    }
                    sb.Append("总物理内存:");
                    sb.Append(TotalMemory / 1024 / 1024 + "MB;");
                    // The value is GlobalMemoryStatus's physical memory load percentage, for
                    // example "63", followed here by "%;".
                    sb.Append("已使用:" + VAV_MDDFM_MEM.GetMemUsedInfo() + "%;");
                }
                catch (Exception ex)
                {
                    sb.Append("无法获取");
                    Logger.LogException("获取内存信息失败", ex);
                }

                return sb.ToString();
            }
        }

        /// <summary>
        /// cpu信息
        /// </summary>
        public static string CpuInfo
        {
            get
            {
                // The text is computed once and cached. It stays null when WMI startup failed or
                // when an exception was caught, and in the latter case the next call tries again.
                if (_cpu_info == null && _WmiInitSuccess)
                {
                    StringBuilder sb = new StringBuilder();
                    try
                    {
                        // Four fields are appended per processor instance, so a machine with
                        // several processors gets repeated groups in one string.
                        foreach (var mo in WmiDict[WmiType.Win32_Processor.ToString()])
                        {
                            sb.Append("厂商:" + mo["Manufacturer"] + ";");
                            sb.Append("产品名称:" + mo["Name"] + ";");
                            sb.Append("最大频率:" + mo["MaxClockSpeed"] + ";");
                            sb.Append("当前频率:" + mo["CurrentClockSpeed"] + ";");
                        }
                        _cpu_info = sb.ToString();
                    }
                    catch (Exception ex)
                    {
                        sb.Append("无法获取");
                        Logger.LogException("获取CPU信息失败", ex);
                    }
                }
                return _cpu_info;
            }
        }

        /// <summary>
        /// 打印机驱动信息
        /// </summary>
        public static string PrintDriverInfo
        {
            get
            {
                // Unlike memory and CPU, printers are queried again on every call; _WmiInitSuccess
                // only decides whether the query runs at all.
                if (_WmiInitSuccess)
                {
                    StringBuilder sb = new StringBuilder();
                    try
                    {
                        var queryString = @"SELECT * FROM Win32_Printer";
                        foreach (ManagementBaseObject queryObj in new ManagementObjectSearcher(queryString).Get())
                        {
                            // DeviceID and WorkOffline are converted with ToString, so a null
                            // value throws; the catch then returns the lines already built for
                            // earlier printers.
                            var name = queryObj.GetPropertyValue("DeviceID").ToString();
                            var offline = queryObj.GetPropertyValue("WorkOffline").ToString();
                            sb.AppendLine(string.Format("{0}:{1},offline={2};", name, queryObj.GetPropertyValue("DriverName")
                                , offline));
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.LogException("获取打印机驱动信息失败", ex);
                    }
                    return sb.ToString();
                }
                else
                    return string.Empty;
            }
        }

        /// <summary>
        /// IE版本
        /// </summary>
        public static string IeVersionInfo
        {
            get
            {
                // The WebBrowser control is created only on a foreground thread. From a background
                // thread, the property returns the cached value, or null if nothing is cached yet.
                if (_Ie_Version == null && !System.Threading.Thread.CurrentThread.IsBackground)
                {
                    // The version reported by the control is stored as text; the control instance
                    // itself is not stored.
                    _Ie_Version = new WebBrowser().Version.ToString();
                }
                return _Ie_Version;
            }
        }

        /// <summary>
        /// 打印机打印纸张规格
        /// </summary>
        public static string PrintablePageSizes
        {
            get
            {
                try
                {
                    // With no default queue, an empty string is returned; an exception returns the
                    // fixed failure text instead.
                    PrintQueue queue = LocalPrintServer.GetDefaultPrintQueue();
                    if (queue != null)
                        return string.Join("\n", queue.GetPrintCapabilities().PageMediaSizeCapability.Select(s => s.ToString()));
                    else
                        return string.Empty;
                }
                catch (Exception ex)
                {
                    Logger.LogException("获取打印机纸张信息失败", ex);
                    return "获取失败";
                }
            }
        }

        /// <summary>
        /// 系统当前时间
        /// </summary>
        public static string SysDateTime
        {
            get
            {
                // The time is formatted with the current culture's default date and time pattern.
                return DateTime.Now.ToString();
            }
        }

        /// <summary>
        /// 当前可执行文件路径
        /// </summary>
        public static string ExeFolder
        {
            get
            {
                // This is the application domain's base directory, not the process's current
                // working directory.
                return AppDomain.CurrentDomain.BaseDirectory;
            }
        }
    }

    /// <summary>
    /// 内存信息类
    /// </summary>
    public class VAV_MDDFM_MEM
    {
        /// <summary>
        /// 获得计算机的操作系统所在的目录
        /// </summary>
        /// <param name="WinDir"></param>
        /// <param name="count"></param>
        [DllImport("kernel32")]
        private static extern void GetWindowsDirectory(StringBuilder WinDir, int count);
        /// <summary>
        /// 获得计算机系统目录
        /// </summary>
        /// <param name="SysDir"></param>
        /// <param name="count"> </param>
        [DllImport("kernel32")]
        private static extern void GetSystemDirectory(StringBuilder SysDir, int count);
        /// <summary>
        /// 内存位置信息存储结构体
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct MEMORY_INFO
        {
            public uint dwLength;/*存放结构的大小*/
            /// <summary>
            /// Only dwMemoryLoad is read. The pointer-sized fields follow the layout that GlobalMemoryStatus
            /// expects.
            /// </summary>
            public uint dwMemoryLoad;/*物理内存占用百分比*/
            /// <summary>
            /// The fields are filled by GlobalMemoryStatus, which receives the structure by ref.
            /// </summary>
            public UIntPtr dwTotalPhys;/*实际物理内存*/
            public UIntPtr dwAvailPhys;/*可用物理内存*/
            public UIntPtr dwTotalPageFile;
            public UIntPtr dwAvailPageFile;
            public UIntPtr dwTotalVirtual;
            public UIntPtr dwAvailVirtual;
        }
        /// <summary>
        /// 获取内存状态
        /// </summary>
        [DllImport("kernel32")]
        private static extern void GlobalMemoryStatus(ref MEMORY_INFO meminfo);
        /// <summary>
        /// 获得操作系统使用内存的特定信息
        /// </summary>
        /// <returns></returns>
        public static string GetMemUsedInfo()
        {
            // Only the memory load percentage is returned, as a decimal string; the other fields
            // that the call fills are ignored.
            MEMORY_INFO meminfo = new MEMORY_INFO();
            GlobalMemoryStatus(ref meminfo);
            StringBuilder memosb = new StringBuilder();
            memosb.Append(meminfo.dwMemoryLoad.ToString());//物理内存占用百分比
            return memosb.ToString();
        }

        #region 私有方法
        /// <summary>
        /// byte转换为MB
        /// </summary>
        /// <param name="b"></param>
        /// <param name="iteration"></param>
        /// <returns></returns>
        private static decimal ConvertBytes(string b, int iteration)
        {
            // The divisor is 1024 raised to the power of iteration, so iteration 2 turns "1048576"
            // into 1.00. The quotient is rounded to two places, with halves rounded away from
            // zero.
            long divisor = 1;
            for (int i = 0; i < iteration; i++)
            {
                divisor = divisor * 1024;
            }
            return Math.Round(Convert.ToDecimal(b) / Convert.ToDecimal(divisor), 2, MidpointRounding.AwayFromZero);
        }
        #endregion
    }
}

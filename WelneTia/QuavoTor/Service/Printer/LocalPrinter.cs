using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;
using System.Printing;
using System.Runtime.InteropServices;
using System.ServiceProcess;
using QuavoTor.Common.Logging;
using QuavoTor.Common.Utility;

namespace QuavoTor.Service.Printer
{
    /// <summary>
    /// 本机打印机：打印服务（Spooler）、打印机列表、打印队列、纸张
    /// </summary>
    public static class LocalPrinter
    {
        private const string SpoolerServiceName = "Spooler";

        /// <summary>
        /// 系统打印服务是否在运行
        /// </summary>
        public static bool ServiceIsOn
        {
            get
            {
                try
                {
                    // Any failure to open or query the service (for example, no such service) is
                    // logged and reported as not running.
                    using (var service = new ServiceController(SpoolerServiceName))
                    {
                        return service.Status == ServiceControllerStatus.Running;
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogException("获取打印服务状态失败", ex);
                    return false;
                }
            }
        }

        /// <summary>
        /// 开启系统打印服务，等它运行（至多30秒）
        /// </summary>
        public static void StartPrintService()
        {
            try
            {
                using (var service = new ServiceController(SpoolerServiceName))
                {
                    // Start is called only when the service is not running, because
                    // ServiceController.Start throws on a service that is already running.
                    if (service.Status != ServiceControllerStatus.Running)
                    {
                        service.Start();
                        // If the service is not running after 30 seconds, this throws a timeout.
                        // The catch below only logs it, so callers should read ServiceIsOn
                        // afterwards.
                        service.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogException("开启打印服务失败", ex);
            }
        }

        /// <summary>
        /// 本机是否装有打印机
        /// </summary>
        public static bool IsExist
        {
            get { return GetLocalPrinters().Count > 0; }
        }

        /// <summary>
        /// 本机打印机名称
        /// </summary>
        public static List<string> GetLocalPrinters()
        {
            try
            {
                // Any failure gives an empty list, so IsExist reads false instead of throwing.
                return PrinterSettings.InstalledPrinters.Cast<string>().ToList();
            }
            catch (Exception ex)
            {
                Logger.LogException("获取打印机列表失败", ex);
                return new List<string>();
            }
        }

        public static PrintQueue GetPrintQueue(string printerName)
        {
            // Not wrapped in try/catch, so an unknown printer name throws to the caller, including
            // from CheckPrinterOffline.
            return new LocalPrintServer().GetPrintQueue(printerName);
        }

        /// <summary>
        /// 打印机是否脱机
        /// </summary>
        public static bool CheckPrinterOffline(string printerName)
        {
            var queue = GetPrintQueue(printerName);
            // Refresh so IsOffline reflects the printer's present state rather than the state when
            // the queue object was created.
            queue.Refresh();
            return queue.IsOffline;
        }

        /// <summary>
        /// 当前打印机（所选的，否则默认的）的纸张
        /// </summary>
        public static PrinterSettings.PaperSizeCollection PaperSizeList
        {
            get
            {
                return new PrinterSettings { PrinterName = CurrentPrinterName }.PaperSizes;
            }
        }

        /// <summary>
        /// 所选的打印机，未选或已不在时为默认打印机
        /// </summary>
        private static string CurrentPrinterName
        {
            get
            {
                var selected = Config.LocalConfig.GetConfigValue(Consts.APP_SelectPrintQueue);
                // The saved choice may name a printer that has since been removed; it is used only
                // while it is still installed.
                return !string.IsNullOrEmpty(selected) && GetLocalPrinters().Contains(selected) ? selected : new PrinterSettings().PrinterName;
            }
        }

        /// <summary>
        /// 经当前打印机在打印服务器上登记一种自定义纸张（宽、高为厘米）
        /// </summary>
        public static void AddPaper(string name, double widthCm, double heightCm)
        {
            var form = new FORM_INFO_1
            {
                Flags = 0,
                pName = name,
                Size = new SIZEL { cx = (int)Math.Round(widthCm * 10000), cy = (int)Math.Round(heightCm * 10000) }
            };
            // The printable area covers the whole sheet, with no built-in margins.
            form.ImageableArea = new RECTL { left = 0, top = 0, right = form.Size.cx, bottom = form.Size.cy };
            IntPtr hPrinter;
            // GetLastWin32Error is meaningful here only because the imports declare SetLastError =
            // true.
            if (!OpenPrinter(CurrentPrinterName, out hPrinter, IntPtr.Zero))
            {
                throw new InvalidOperationException("打开打印机失败：" + Marshal.GetLastWin32Error());
            }
            try
            {
                // Level 1 tells AddForm that the structure is FORM_INFO_1. Any failure throws with
                // the Win32 error code.
                if (!AddForm(hPrinter, 1, ref form))
                {
                    throw new InvalidOperationException("添加纸张失败：" + Marshal.GetLastWin32Error());
                }
            }
            finally
            {
                // The printer handle is closed even when AddForm fails and throws.
                ClosePrinter(hPrinter);
            }
        }

        #region winspool

        [StructLayout(LayoutKind.Sequential)]
        private struct SIZEL
        {
            public int cx;
            public int cy;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct RECTL
        {
            public int left;
            public int top;
            public int right;
            public int bottom;
        }

        /// <summary>
        /// 纸张（尺寸单位为千分之一毫米）
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct FORM_INFO_1
        {
            /// <summary>
            /// 0 marks a user-defined form.
            /// </summary>
            public uint Flags;
            /// <summary>
            /// Marshalled as a wide string because the struct is declared CharSet.Unicode, matching
            /// the Unicode imports.
            /// </summary>
            public string pName;
            public SIZEL Size;
            public RECTL ImageableArea;
        }

        [DllImport("winspool.drv", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool OpenPrinter(string pPrinterName, out IntPtr phPrinter, IntPtr pDefault);

        [DllImport("winspool.drv", SetLastError = true)]
        private static extern bool ClosePrinter(IntPtr hPrinter);

        [DllImport("winspool.drv", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool AddForm(IntPtr hPrinter, uint level, ref FORM_INFO_1 form);

        #endregion
    }
}

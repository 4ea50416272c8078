/*
 * Backs a diagnostics window whose tabs are filled when selected: the tab's header text picks a
 * routine that rebuilds one panel of read-only title/value rows, loads log text, or starts network
 * probes. Network probes run on background tasks and add their rows through callbacks as each one
 * finishes, so row order follows completion order. Print buttons set a custom page size on a new
 * PrintDialog, show the printable area, print a flow document and lock the clicked button for
 * eight seconds. The update tab keeps the package info from a version check so a later click can
 * install it.
 */
using QuavoTor.Common.Logging;
using QuavoTor.Common.Utility;
using QuavoTor.View;
using WelneTia.Logic.ApiClient;
using WelneTia.Logic.Manager;
using WelneTia.Model.Contract;
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace WelneTia.View
{
    public partial class DebugWindow : BaseWindow
    {
        /// <summary>
        /// Set through the out parameter of UpdateManager.CheckUpdate; updateBtn_Click does nothing
        /// until this is non-null.
        /// </summary>
        private WelneTia.Model.Contract.UpdateInfo _latestPackInfo;
        /// <summary>
        /// Parsed from localVerBox on each update check and passed to CheckUpdate as the version to
        /// compare against.
        /// </summary>
        private Version _localVersion;

        public DebugWindow()
        {
            InitializeComponent();
        }

        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Dispatch is by exact header text, so a header whose text matches none of the
            // branches loads nothing.
            string tabHeader = (sender as TabControl).SelectedItem.As<TabItem>().Header.ToString();
            if (tabHeader == "安装信息")
            {
                InitPkgInfo();
            }
            else if (tabHeader == "设备信息")
            {
                InitDeviceInfo();
            }
            else if (tabHeader == "运行日志")
            {
                InitDebugInfo();
            }
            else if (tabHeader == "网络测试")
            {
                InitNetInfo();
            }
            else if (tabHeader == "升级测试")
            {
                InitUpdateInfo();
            }
        }

        private void InitUpdateInfo()
        {
        }

        private void InitPkgInfo()
        {
            // Clearing first means selecting the tab again rebuilds the rows instead of appending
            // duplicates.
            pkgInfoSp.Children.Clear();
            AddKvContent(pkgInfoSp, "程序名称", "经销商安装版");
            AddKvContent(pkgInfoSp, "版本号：", Config.AppVersion);
            AddKvContent(pkgInfoSp, "Platform", Config.AppPlatform);
            AddKvContent(pkgInfoSp, "连接模式", Config.ServerMode);
            AddKvContent(pkgInfoSp, "NAVI地址", Config.NaviServerUrl);
            AddKvContent(pkgInfoSp, "HOST地址", Config.HostServerUrl);
            AddKvContent(pkgInfoSp, "UserAgent", Config.UserAgent);
            AddKvContent(pkgInfoSp, "安装位置", Config.ExeFolder);
            AddKvContent(pkgInfoSp, "数据位置", Config.UserFolder);
        }

        private void InitDeviceInfo()
        {
            // Any exception from a DeviceHelper property is logged and stops the remaining rows,
            // leaving only the rows added before it.
            try
            {
                deviceInfoSp.Children.Clear();
                AddKvContent(deviceInfoSp, "设备平台", "Windows");
                AddKvContent(deviceInfoSp, "系统版本", DeviceHelper.OSVersion);
                AddKvContent(deviceInfoSp, "系统类型", DeviceHelper.IsSys64 ? "64位" : "32位");
                AddKvContent(deviceInfoSp, "系统语言", DeviceHelper.OSLanguage);
                AddKvContent(deviceInfoSp, "Mac地址", DeviceHelper.MacAddr);
                AddKvContent(deviceInfoSp, "计算机名", DeviceHelper.MachineName);
                AddKvContent(deviceInfoSp, "磁盘信息", DeviceHelper.HardDiskInfo);
                AddKvContent(deviceInfoSp, "内存信息", DeviceHelper.MemoryInfo);
                AddKvContent(deviceInfoSp, "Cpu信息", DeviceHelper.CpuInfo);
                AddKvContent(deviceInfoSp, "打印驱动", DeviceHelper.PrintDriverInfo);
                AddKvContent(deviceInfoSp, "默认打印纸张", DeviceHelper.PrintablePageSizes);
                AddKvContent(deviceInfoSp, "IE版本：", DeviceHelper.IeVersionInfo);
                AddKvContent(deviceInfoSp, "系统时间", DeviceHelper.SysDateTime);
            }
            catch (Exception ex)
            {
                Logger.LogException("Init DeviceInfo Error:", ex);
            }
        }

        private void InitDebugInfo()
        {
            // A missing file leaves the box with whatever text it already had.
            string crashFilePath = FileLogger.CRASH_FILENAME;
            if (File.Exists(crashFilePath))
            {
                this.crashBox.Text = File.ReadAllText(crashFilePath);
            }

            // Only today's log is read: the format gets the current date as zero-padded
            // year_month_day.
            string logFilePath = string.Format(FileLogger.LOG_FILENAME_FORMAT, DateTime.Now.ToString("yyyy_MM_dd"));
            if (File.Exists(logFilePath))
            {
                this.logBox.Text = File.ReadAllText(logFilePath);
            }
        }

        private void InitNetInfo()
        {
            netInfoSp.Children.Clear();
            // This row is added synchronously, so it always comes first; the three probes below
            // append in whatever order they complete.
            AddKvContent(netInfoSp, "网络连接", CommonHelper.GetNetworkStatus() ? "有" : "无");
            this.GetClientText("http://www.baidu.com", result => AddKvContent(netInfoSp, "访问百度", result));
            this.GetClientText("http://www.microsoft.com", result => AddKvContent(netInfoSp, "访问微软", result));
            // The callback's result fields are formatted as Ok, Error, HttpCode and Msg in a
            // single row.
            new W399BrandTreeApiClient().ExecuteAsync(r =>
            {
                AddKvContent(netInfoSp, "访问399接口", string.Format("Ok={0},Error={1},HttpCode={2},Msg={3}", r.Ok, r.Error, r.HttpCode, r.Msg));
            }, true);
        }

        private void AddKvContent(Panel panel, string title, string value)
        {
            // Appends a full-width colon to the title; the value goes in a borderless read-only
            // TextBox, which wraps long text and still lets it be selected and copied.
            panel.Children.Add(new QuavoTor.View.Controls.CustomContentPanel()
            {
                Title = title + "：",
                Content = new TextBox()
                {
                    TextWrapping = TextWrapping.Wrap,
                    IsReadOnly = true,
                    Foreground = new SolidColorBrush(Colors.Gray),
                    BorderThickness = new Thickness(0),
                    Text = value,
                },
            });
        }

        private void GetClientText(string url, Action<string> callbackAction)
        {
            // Turns the raw result into three lines; for example, a success in 230.5 ms with 12345
            // bytes gives the success text, "耗时：230.5" and "输出：[Length:12345]".
            this.GetClientText(url, (r, s, i) =>
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine(r ? "连接成功" : "连接失败");
                sb.AppendLine("耗时：" + s);
                sb.AppendLine("输出：" + i);
                callbackAction.Invoke(sb.ToString());
            });
        }

        private void GetClientText(string url, Action<bool, double, string> callbackAction)
        {
            // The download is synchronous inside the task, so the calling thread is not held up
            // while the request runs.
            Task.Factory.StartNew(() =>
            {
                bool success = false;
                string info = string.Empty;
                // Timing covers the whole attempt, failures included, so a failed probe still
                // reports how long it took before failing.
                DateTime begin = DateTime.Now;
                try
                {
                    var client = new WebClient();
                    var bytes = client.DownloadData(url);
                    info = string.Format("[Length:{0}]", bytes.Length);
                    success = true;
                }
                catch (Exception ex)
                {
                    // On failure the exception message replaces the byte count and success stays
                    // false.
                    info = ex.Message;
                }
                DateTime end = DateTime.Now;
                // The result is handed to CommonHelper.InvokeOnUI before the callback runs,
                // because the callbacks add controls to a panel.
                CommonHelper.InvokeOnUI(() =>
                {
                    callbackAction.Invoke(success, (end - begin).TotalMilliseconds, info);
                });
            });
        }

        private void Print2HalfTest1(object sender, RoutedEventArgs e)
        {
            // These four handlers differ only in copy count (1 or 2) and page height (528 or
            // 351.87); all use the default width 794.
            PrintTest(sender, 1, 528);
        }

        private void Print3HalfTest1(object sender, RoutedEventArgs e)
        {
            PrintTest(sender, 1, 351.87);
        }

        private void Print2HalfTest2(object sender, RoutedEventArgs e)
        {
            PrintTest(sender, 2, 528);
        }

        private void Print3HalfTest2(object sender, RoutedEventArgs e)
        {
            PrintTest(sender, 2, 351.87);
        }

        private void PrintRectTest(object sender, RoutedEventArgs e)
        {
            // Any failure, including h2 or w1 not parsing as a number, is swallowed and printArea
            // keeps its old text.
            try
            {
                PrintDialog printDialog = new PrintDialog();
                printDialog.PrintQueue.UserPrintTicket.PageMediaSize = new System.Printing.PageMediaSize(System.Printing.PageMediaSizeName.Unknown, double.Parse(h2.Text), double.Parse(w1.Text));//设置打印纸张
                printDialog.PrintQueue.UserPrintTicket.PageMediaType = System.Printing.PageMediaType.AutoSelect;
                printDialog.PrintTicket.CopyCount = 1;

                printArea.Text = string.Format("{0} * {1}", printDialog.PrintableAreaWidth, printDialog.PrintableAreaHeight);
            }
            catch
            { }
        }

        private void PrintAreaTest(object sender, RoutedEventArgs e)
        {
            PrintDialog printDialog = new PrintDialog();
            // Same as PrintRectTest but with a fixed 794 by 351 page.
            printDialog.PrintQueue.UserPrintTicket.PageMediaSize = new System.Printing.PageMediaSize(System.Printing.PageMediaSizeName.Unknown, 794, 351);//设置打印纸张
            printDialog.PrintQueue.UserPrintTicket.PageMediaType = System.Printing.PageMediaType.AutoSelect;
            printDialog.PrintTicket.CopyCount = 1;

            printArea.Text = string.Format("{0} * {1}", printDialog.PrintableAreaWidth, printDialog.PrintableAreaHeight);
        }

        private void PrintTest(object sender, int count, double pagerHeight, double pagerWidth = 794)
        {
            PrintDialog printDialog = new PrintDialog();
            // PageMediaSize takes width then height, in WPF device-independent units.
            printDialog.PrintQueue.UserPrintTicket.PageMediaSize = new System.Printing.PageMediaSize(System.Printing.PageMediaSizeName.Unknown, pagerWidth, pagerHeight);//设置打印纸张
            printDialog.PrintQueue.UserPrintTicket.PageMediaType = System.Printing.PageMediaType.AutoSelect;
            printDialog.PrintTicket.CopyCount = count;

            printArea.Text = string.Format("{0} * {1}", printDialog.PrintableAreaWidth, printDialog.PrintableAreaHeight);
            myFlowDocument.PageHeight = pagerHeight;
            myFlowDocument.PagePadding = new Thickness(15);
            // The border fills the page height minus top and bottom padding; for a 528 page with
            // padding 15 that is 528 - 15 - 15 = 498.
            printBorder.Height = pagerHeight - myFlowDocument.PagePadding.Top - myFlowDocument.PagePadding.Bottom;
            printDialog.PrintDocument(((IDocumentPaginatorSource)myFlowDocument).DocumentPaginator, "惠经商打印测试");
            //防止快速点击
            var btn = (sender as Button);
            // The button is disabled only after PrintDocument returns, so the eight-second lockout
            // starts once the print call has finished.
            btn.IsEnabled = false;
            // A one-shot timer: due in 8000 ms with an infinite period, so it fires once and
            // disposes itself.
            m_timerToEnableButton = new System.Threading.Timer((obj) =>
            {
                m_timerToEnableButton.Dispose();
                // The timer callback runs on a thread-pool thread, so the button is re-enabled
                // through the window's Dispatcher.
                this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
                {
                    btn.IsEnabled = true;
                }));
            }, null, 8 * 1000, System.Threading.Timeout.Infinite);
        }
        /// <summary>
        /// Holding the timer in a field keeps it referenced until it fires; each print click
        /// replaces the reference with a new timer.
        /// </summary>
        private Timer m_timerToEnableButton = null;

        private void checkUpdateBtn_Click(object sender, RoutedEventArgs e)
        {
            // System.Version throws if the box text is not a valid version string such as "1.2.3",
            // so the check then does not run.
            _localVersion = new Version(this.localVerBox.Text);
            if (UpdateManager.CheckUpdate(out _latestPackInfo, _localVersion))
            {
                // The label is only updated when CheckUpdate returns true, but the out value is
                // stored either way.
                this.updateVerTxb.Text = string.Format("升级包最新版本号：{0}", _latestPackInfo.ver);
            }
        }

        private void updateBtn_Click(object sender, RoutedEventArgs e)
        {
            if (_latestPackInfo != null)
            {
                // When ForceUpdate is true only an OK button is offered, so the prompt has no
                // Cancel choice.
                var button = UpdateManager.ForceUpdate(_latestPackInfo) ? MessageBoxButton.OK : MessageBoxButton.OKCancel;
                if (MessageBox.Show(string.Format(WelneTia.Resource.strings.R.update_tips, _latestPackInfo.ver), "更新提示", button, MessageBoxImage.Asterisk) == MessageBoxResult.OK)
                {
                    // Updating runs only on an OK result; cancelling leaves _latestPackInfo in
                    // place so the button can be pressed again.
                    UpdateManager.UpdateApp(_latestPackInfo);
                }
            }
        }

        private void SaveToImage(FrameworkElement ui, string fileName)
        {
            FileStream fs = new FileStream(fileName, FileMode.Create);
            // Renders at 96 DPI using the element's laid-out size, with fractional pixels
            // truncated by the int casts.
            RenderTargetBitmap rtb = new RenderTargetBitmap((int)ui.ActualWidth, (int)ui.ActualHeight, 96.0, 96.0, PixelFormats.Pbgra32);
            rtb.Render(ui);
            PngBitmapEncoder encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(rtb));
            // FileMode.Create overwrites any existing file with the same name.
            encoder.Save(fs);
            fs.Close();
        }
    }
}

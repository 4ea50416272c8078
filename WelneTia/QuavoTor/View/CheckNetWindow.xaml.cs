/*
 * Collects network diagnostics as soon as the window is constructed and shows each result as a
 * titled row. General results go in one panel and route-trace results in another, and each row's
 * text is also added to a matching buffer. The checks are network connectivity, the first local
 * IPv4 address, an external IP lookup, a hop-by-hop trace and ping of one host, timed downloads of
 * two URLs, and two API client calls. Most checks run asynchronously and add their row through the
 * UI thread when they finish, so the row order varies between runs. SendBtn_Click joins both
 * buffers, adds a user identity line and emails the result.
 */
using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using QuavoTor.Common.Logging;
using QuavoTor.Common.Utility;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model.Contract;
using QuavoTor.View.Controls;
using QuavoTor.View;
using QuavoTor.Logic.Manager;
using WelneTia.Logic.ApiClient;
using WelneTia.Model.Contract;

namespace QuavoTor.View
{
    /// <summary>
    /// CheckNetWindow.xaml 的交互逻辑
    /// </summary>
    public sealed partial class CheckNetWindow : BaseWindow
    {
        /// <summary>
        /// InitExternalIP downloads this page and takes the location and address from its text.
        /// </summary>
        const string IP_API_URL = "http://2018.ip138.com/ic.asp";

        /// <summary>
        /// These hold the text of every row added to NetInfoPanel and TracInfoPanel respectively,
        /// in the order the rows arrived. SendBtn_Click sends them.
        /// </summary>
        StringBuilder allNetInfo = new StringBuilder();
        StringBuilder allTracInfo = new StringBuilder();

        public CheckNetWindow()
        {
            InitializeComponent();
            InitNetInfo();
        }

        /// <summary>
        /// The host's own DNS entry is resolved, and the first address whose family is InterNetwork
        /// (IPv4) is returned. An IPv6-only host gives "?".
        /// </summary>
        string GetInternalIP()
        {
            string localIP = "?";
            IPHostEntry hostInfo = Dns.GetHostEntry(Dns.GetHostName());

            foreach (IPAddress item in hostInfo.AddressList)
            {
                if (item.AddressFamily.ToString() == "InterNetwork")
                {
                    localIP = item.ToString();
                    break;
                }
            }

            return localIP;
        }

        private void InitExternalIP()
        {
            try
            {
                string exIP = string.Empty;
                string location = string.Empty;
                ExtendedWebClient webclient = new ExtendedWebClient(45000);
                webclient.DownloadStringAsync(new Uri(IP_API_URL));
                // WebClient raises this event on the synchronization context captured when the
                // download started, here the UI thread, so AddKvContent can be called directly. A
                // failed download makes args.Result throw, which the inner catch turns into an
                // error row.
                webclient.DownloadStringCompleted += (sender, args) =>
                {
                    try
                    {
                        string[] resultArr = args.Result.Split('：');
                        if (resultArr.Length > 2)
                        {
                            location = resultArr[1];
                            string[] ipArr = resultArr[2].Split('<');
                            exIP = string.Format("{0}{1}", location, ipArr[0]);
                        }
                        AddKvContent("公网IP:", exIP, false);
                    }
                    catch (Exception ex)
                    {
                        exIP = "error";
                        AddKvContent("公网IP:", "公网IP服务器异常", false);
                        Logger.LogException("Get ExternalIP Error", ex);
                    }
                };
            }
            catch (Exception ex)
            {
                Logger.LogException("Init ExternalIP Error: ", ex);
            }
        }

        /// <summary>
        /// The two local checks add their rows at once. All the other checks only start here and
        /// add rows later, so this try block catches failures that happen while starting them, not
        /// failures inside them.
        /// </summary>
        private void InitNetInfo()
        {
            try
            {
                NetInfoPanel.Children.Clear();
                TracInfoPanel.Children.Clear();
                AddKvContent("网络连接", CommonHelper.GetNetworkStatus() ? "有" : "无", false);
                string localIP = GetInternalIP();
                AddKvContent("局域网IP", localIP, false);
                InitExternalIP();
                PingTest();
                GetClientText("http://www.baidu.com", (string result) =>
                {
                    AddKvContent("访问百度", result, false);
                });

                GetClientText("http://dealer-pc.example", (string result) =>
                {
                    AddKvContent("访问d-pc", result, false);
                });

                // Each API client result is reduced to one row showing its Ok, Error, HttpCode and
                // Msg fields.
                new W_NaviApiClient().ExecuteAsync(r =>
                {
                    var Info = "";
                    AddKvContent("获取导航文件",
                           string.Format("Ok={0},Error={1},HttpCode={2},Msg={3},Info={4}", r.Ok, r.Error,
                           r.HttpCode, r.Msg, Info), false);
                }, true);

                new W399BrandTreeApiClient().ExecuteAsync(r =>
                {
                    AddKvContent("访问399接口",
                        string.Format("Ok={0},Error={1},HttpCode={2},Msg={3}", r.Ok, r.Error,
                        r.HttpCode, r.Msg), false);
                }, true);
            }
            catch (Exception ex)
            {
                Logger.LogException("Init NetInfo Error", ex);
            }
        }

        /// <summary>
        /// Works like a traceroute. A one-byte echo is sent with TTL 1, 2, 3 and so on, a 1000 ms
        /// timeout and DontFragment set, until a reply reports Success or 30 hops are tried. For a
        /// host three hops away, TTL 1 and 2 return TtlExpired from routers, TTL 3 returns Success,
        /// and the loop ends. Ping.Send blocks, so the whole sequence runs on a pool task.
        /// </summary>
        void PingTest()
        {
            PingReply reply;
            string ipStr = "dealer-pc.example";
            int timeout = 1000;
            int maxHops = 30;
            StringBuilder pingResult = new StringBuilder();
            Ping pingSender = new Ping();
            PingOptions options = new PingOptions(1, true);
            System.Diagnostics.Stopwatch pingReplyTime = new System.Diagnostics.Stopwatch();
            Task.Factory.StartNew(() =>
            {
                do
                {
                    pingReplyTime.Start();
                    reply = pingSender.Send(ipStr, timeout, new byte[1], options);
                    pingReplyTime.Stop();
                    // This code runs on the pool thread, so each hop row is marshalled to the UI
                    // thread.
                    CommonHelper.InvokeOnUI(() =>
                    {
                        AddKvContent("Tracert dealer-pc"
                            , string.Format("结点{0} IP:{1} 往返时间:{2}毫秒 状态:{3}"
                        , options.Ttl.ToString(), reply.Address?.ToString(), pingReplyTime.ElapsedMilliseconds.ToString()

                        , reply.Status.ToString()
                        ), true);
                    });
                    // Raising the TTL lets the next probe go one hop further. Resetting the
                    // stopwatch makes each row show only its own hop's time.
                    options.Ttl++;
                    pingReplyTime.Reset();
                }
                while (reply.Status != IPStatus.Success && options.Ttl <= maxHops);
                // On success the final reply's details are summarised. Otherwise only the last
                // status is shown, for example TimedOut after hop 30.
                if (reply.Status == IPStatus.Success)
                {
                    pingResult.Append(string.Format("答复的主机地址:{0} ", reply.Address.ToString()));
                    pingResult.Append(string.Format("往返时间:{0}毫秒 ", reply.RoundtripTime));
                    pingResult.Append(string.Format("路由节点数:{0} ", reply.Options.Ttl));
                    pingResult.Append(string.Format("是否控制数据包的分段:{0} ", reply.Options.DontFragment));
                    pingResult.Append(string.Format("缓冲区大小:{0} ", reply.Buffer.Length));
                }
                else
                {
                    pingResult.Append(reply.Status.ToString());
                }
                CommonHelper.InvokeOnUI(() =>
                {
                    AddKvContent("Ping dealer-pc", pingResult.ToString(), true);
                });
            });
        }

        /// <summary>
        /// The whole response body is downloaded on a pool thread, and the wall-clock time around
        /// the attempt is measured. The callback then runs on the UI thread with the success flag,
        /// the elapsed milliseconds, and either the body length or the exception message. A failure
        /// never escapes this method.
        /// </summary>
        private void GetClientText(string url, Action<bool, double, string> callbackAction)
        {

            Task.Factory.StartNew(() =>
            {
                bool success = false;
                string info = string.Empty;
                DateTime begin = DateTime.Now;
                try
                {
                    ExtendedWebClient webclient = new ExtendedWebClient(45000);
                    byte[] buffer = webclient.DownloadData(url);
                    info = string.Format("[Length:{0}]", buffer.Length);
                    success = true;
                }
                catch (Exception ex)
                {
                    info = ex.Message;
                }
                DateTime end = DateTime.Now;
                CommonHelper.InvokeOnUI(() =>
                {
                    callbackAction.Invoke(success, (end - begin).TotalMilliseconds, info);
                });
            });
        }

        /// <summary>
        /// Turns the three callback values into one text line, for example a success marker,
        /// "耗时：812 " and "输出：[Length:2048] ".
        /// </summary>
        private void GetClientText(string url, Action<string> callbackAction)
        {
            this.GetClientText(url, (bool r, double s, string i) =>
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(r ? "连接成功 " : "连接失败 ");
                sb.Append(string.Format(string.Format("耗时：{0} ", s)));
                sb.Append(string.Format(string.Format("输出：{0} ", i)));
                callbackAction.Invoke(sb.ToString());
            });
        }
        /// <summary>
        /// Builds a read-only, wrapping, gray text box under the given title. isTrac chooses the
        /// trace panel and buffer instead of the general ones. It creates controls and changes the
        /// panels, so it must run on the UI thread.
        /// </summary>
        private void AddKvContent(string title, string value, bool isTrac = false)
        {
            CustomContentPanel customContentTrac = new CustomContentPanel();
            customContentTrac.Title = string.Format(string.Format("{0}:", title));
            customContentTrac.Content = new TextBox()
            {
                TextWrapping = TextWrapping.Wrap,
                IsReadOnly = true,
                Foreground = new SolidColorBrush(System.Windows.Media.Colors.Gray),
                Text = value,
                BorderThickness = new Thickness(0, 0, 0, 0)
                ,
                MaxWidth = 600
            };
            if (!isTrac)
            {
                allNetInfo.Append(string.Format("\r\n{0}:{1}\r\n", title, value));
                NetInfoPanel.Children.Add(customContentTrac);
            }
            else
            {
                allTracInfo.Append(string.Format("\r\n{0}:{1}\r\n", title, value));
                TracInfoPanel.Children.Add(customContentTrac);
            }
        }

        /// <summary>
        /// The user name falls back to UnLoginUsername when no one is logged in. The identity line
        /// is put at the start of the general buffer, and both buffers are joined and sent
        /// synchronously on the UI thread, using the mail password stored in the settings.
        /// </summary>
        private void SendBtn_Click(object sender, RoutedEventArgs e)
        {
            string userId = string.Empty;
            string customId = string.Empty;
            string userName = string.Empty;
            string storeName = string.Empty;

            userId = BaseManager.DealerId;
            customId = BaseManager.CustomerId;
            userName = string.IsNullOrEmpty(BaseManager.Username) ? BaseManager.UnLoginUsername : BaseManager.Username; ;
            storeName = BaseManager.CurrentUserStoreName;

            allNetInfo.Insert(0, string.Format(string.Format("userId:{0} CustomId:{1} UserName:{2} StoreName:{3} \r\t", userId, customId, userName, storeName)));
            string mailMessage = string.Format("{0}\r\t{1}", allNetInfo.ToString(), allTracInfo.ToString());
            SendMailUtil mailUtil = new SendMailUtil("diagnostics-sender@mail.example", CommonHelper.GetSettings("MAIL_PASSWORD"));
            mailUtil.SendMailUse("diagnostics@mail.example", string.Format(string.Format("{0} 网络诊断日志", userName)), mailMessage);
        }
    }
}

/*
 * Starts the application. A second instance stops at once. The first instance sets the UI
 * synchronization context, creates the view-model locator, starts the startup task, listens for
 * wake-up messages and opens the login window. The listener runs on a background thread with one
 * named-pipe server at a time, and passes each wake-up message to the dispatcher, which brings the
 * first open window forward.
 */
using System;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using CefSharp;
using QuavoTor;
using QuavoTor.Common.Logging;
using QuavoTor.Common.Utility;
using QuavoTor.Model.Bindable;
using QuavoTor.Service.Navigation;
using WelneTia.EnumType;
using WelneTia.Logic.Manager;

namespace WelneTia
{
    /// <summary>
    /// 程序入口：启动初始化任务、监听唤醒管道，打开登录窗口
    /// </summary>
    public partial class App : SharedApp
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            // Returns before any setup, so a second instance starts no pipe listener and opens no
            // window.
            if (IsOtherInstanceRunning)
            {
                return;
            }
            // Set before the startup task begins, so CommonHelper's UI marshalling targets this
            // dispatcher.
            CommonHelper.UIContext = new DispatcherSynchronizationContext(Dispatcher);
            // 定位器在构造时注册经销商的视图模型，登录窗口用到之前先取出它
            FindResource("Locator");
            AppStartTask = StartupManager.AppStart();
            ListenWakeUp();
            WindowNaviService.Current.Navigate(Enum.GetName(typeof(NaviWindow), NaviWindow.LoginWindow), new DeliverModel());
        }

        /// <summary>
        /// 另一个进程启动时经命名管道写入 Consts.Pipe_WakeUp（SharedApp.InvokeSleepWindow），收到后把打开的窗口调到前面
        /// </summary>
        private void ListenWakeUp()
        {
            // The pipe name is the product name, so instances of the same product reach the same
            // pipe.
            var pipeName = System.Windows.Forms.Application.ProductName;
            new System.Threading.Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        // A new server is created per connection and disposed after one line is
                        // read, so clients are served one at a time.
                        using (var pipe = new NamedPipeServerStream(pipeName, PipeDirection.InOut))
                        {
                            pipe.WaitForConnection();
                            try
                            {
                                if (new StreamReader(pipe).ReadLine() == Consts.Pipe_WakeUp)
                                {
                                    // Posted to the UI thread because windows can only be touched
                                    // there. Any other line is ignored.
                                    Dispatcher.BeginInvoke(new Action(WakeUp));
                                }
                            }
                            catch (IOException ex)
                            {
                                Logger.LogException("读取唤醒消息失败", ex);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any other exception, such as failing to create the pipe, ends the loop, and
                    // no more wake-ups are received for the rest of the run.
                    Logger.LogException("唤醒管道已停止", ex);
                }
            }) { IsBackground = true }.Start();
        }

        private void WakeUp()
        {
            // Uses the first window in the application's Windows collection. With none open,
            // nothing happens.
            var window = Windows.OfType<Window>().FirstOrDefault();
            if (window != null)
            {
                window.Show();
                if (window.WindowState == WindowState.Minimized)
                {
                    window.WindowState = WindowState.Normal;
                }
                window.Activate();
            }
        }

        /// <summary>
        /// 退出浏览器内核
        /// </summary>
        public override void ShutDownCef()
        {
            if (Cef.IsInitialized)
            {
                Cef.Shutdown();
            }
        }
    }
}

/*
 * Provides a WPF application base that keeps one running instance, wakes an earlier instance over
 * a named pipe and keeps a clock adjusted to a server-supplied time. OnStartup installs crash
 * handlers and calls CheckRunning, which brings another instance's window forward and falls back
 * to InvokeSleepWindow. If that pipe connection fails, KillRemindProcess ends leftover processes.
 * The clock methods share two static fields set by UpdateAppStartTime. Browser cleanup goes
 * through the virtual ShutDownCef, called on exit and from both crash handlers.
 */
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Threading;
using System.Security.Permissions;
using System.Threading.Tasks;
using System.Windows.Interop;
using QuavoTor.Common.Logging;

namespace QuavoTor
{
    public class SharedApp : System.Windows.Application
    {
        [DllImport("User32.dll")]
        private extern static int FindWindow(string lpClassName, string lpWindowName);
        [DllImport("User32.dll")]
        private extern static bool SetForegroundWindow(IntPtr hWnd);
        [DllImport("User32.dll")]
        private extern static bool ShowWindowAsync(IntPtr hWnd, int cmdShow);

        public static Task<bool> AppStartTask;
        /// <summary>
        /// 主进程启动时间
        /// </summary>
        private static long AppStartTick;

        /// <summary>
        /// 系统当前时间
        /// </summary>
        private static long ServerTime;
        private const int SW_SHOWNORMAL = 1;

        /// <summary>
        /// 获取当前服务器时间
        /// </summary>
        /// <returns></returns>
        public static DateTime GetNowTime()
        {
            // Until UpdateAppStartTime stores a nonzero server time, the local clock is returned
            // unchanged.
            if (ServerTime != 0)
            {
                // span is the local clock as converted by ToUtcTimeLong minus the extrapolated
                // server time; if the server value is 5000 ms behind, the result is DateTime.Now
                // minus 5 s.
                TimeSpan span;
                //服务器启动到当前毫秒数
                span = TimeSpan.FromMilliseconds(QuavoTor.Global.Extension.DateTimeEx.ToUtcTimeLong(DateTime.Now) - GetServerTime());
                //当前时间减去主进程运行到当前的毫秒数
                return DateTime.Now.Subtract(span);
            }
            else
            {
                return DateTime.Now;
            }
        }

        /// <summary>
        /// 更新系统时间
        /// </summary>
        /// <param name="serverTime"></param>
        public static void UpdateAppStartTime(long serverTime)
        {
            ServerTime = serverTime;
            // TickCount is recorded together with the server value so GetServerTime can add the
            // milliseconds elapsed since this call.
            AppStartTick = Environment.TickCount;
        }

        /// <summary>
        /// 系统当前时间
        /// UTC 1970==> DateTime 0001
        /// 系统本身时间+本次程序启动到系统当前时间的差值
        /// </summary>
        /// <returns></returns>
        public static long GetServerTime()
        {
            // Example: ServerTime 1,000,000 stored when TickCount was 500 and read when TickCount
            // is 2,500 gives 1,002,000.
            return ServerTime + Environment.TickCount - AppStartTick;
        }

        /// <summary>
        /// 唤醒进程
        /// </summary>
        /// <param name="bwaitTask"></param>
        public static void InvokeSleepWindow(bool bwaitTask = false)
        {
            Logger.LogInfo("尝试唤醒已启动的进程！");
            var clientPipeTask = Task.Factory.StartNew(() =>
            {
                try
                {
                    // The pipe is named after the product on the local machine, and Connect waits
                    // at most 3000 ms for a listening instance.
                    using (var clientPipe = new NamedPipeClientStream(".", System.Windows.Forms.Application.ProductName, PipeDirection.InOut, PipeOptions.None, System.Security.Principal.TokenImpersonationLevel.None))
                    {
                        clientPipe.Connect(3000);
                        using (StreamWriter sw = new StreamWriter(clientPipe))
                        {
                            sw.WriteLine(Consts.Pipe_WakeUp);
                            sw.Flush();
                        }
                    }
                }
                catch (TimeoutException te)
                {
                    // Both failure paths kill leftover processes and log the exception instead of
                    // letting it escape the task.
                    KillRemindProcess();
                    Logger.Log(LogType.Exception, "", te);
                }
                catch (Exception ex)
                {
                    KillRemindProcess();
                    Logger.Log(LogType.Exception, "", ex);
                }
            });
            // When bwaitTask is true the caller blocks until the message is sent or the failure
            // cleanup finishes.
            if (bwaitTask)
                clientPipeTask.Wait();
        }

        public Boolean CheckRunning()
        {
            Process current = Process.GetCurrentProcess();//当前进程
            Process[] WelneTia = Process.GetProcessesByName(current.ProcessName);//同一个项目名称的进程
            // With more than two processes of this name, the current one kills itself.
            if (WelneTia.Length > 2)
            {
                current.Kill();
            }

            //遍历与当前进程名称相同的进程列表 
            foreach (Process process in WelneTia)
            {
                //如果实例已经存在则忽略当前进程 
                if (process.Id != current.Id)
                {
                    // Compares the executing assembly's location, with slashes turned to
                    // backslashes, against the current process's main module file name.
                    if (Assembly.GetExecutingAssembly().Location.Replace("/", "\\") == current.MainModule.FileName)
                    {
                        bool shown = ShowWindowAsync(process.MainWindowHandle, SW_SHOWNORMAL);
                        bool activated = SetForegroundWindow(process.MainWindowHandle);//该函数设置指定窗口所属的操作线程来激活该窗体 

                        // The pipe wake-up is used, and awaited, only when neither window call
                        // succeeded.
                        if (!shown && !activated)//如果进程隐藏到托盘了，则进行程序唤醒
                        {
                            InvokeSleepWindow(true);
                        }

                        Logger.LogInfo("检测到执行中的进程，中止启动。");
                        // Returns at the first match; OnStartup then sets IsOtherInstanceRunning
                        // and shuts this instance down.
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 关闭残留进程
        /// </summary>
        public static void KillRemindProcess()
        {
            try
            {
                //判断是否有残留进程(只有在手动结束进程时会有残留)
                Logger.LogInfo("检测到有残留的WelneTia进程,将结束残留进程");
                Process current = Process.GetCurrentProcess();
                // Matches by the fixed name WelneTia rather than the current process name, and
                // spares only the current process.
                Process[] remindProcesses = Process.GetProcessesByName("WelneTia");
                foreach (var process in remindProcesses)
                {
                    //遍历与当前进程名称相同的进程列表 
                    if (process.Id != current.Id)
                        process.Kill();
                }

                //残留的cefSharp子进程
                Process[] cefProcesses = Process.GetProcessesByName("CefSharp.BrowserSubprocess");
                foreach (var process in cefProcesses)
                {
                    process.Kill();
                }
            }
            catch 
            { }
        }

        /// <summary>
        /// 退出应用
        /// </summary>
        /// <param name="e"></param>
        protected override void OnExit(ExitEventArgs e)
        {
            // ShutDownCef runs before base.OnExit raises the Exit event.
            ShutDownCef();
            base.OnExit(e);
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            // Handlers are attached before CheckRunning, so a crash during the instance check is
            // also logged.
            this.DispatcherUnhandledException += Current_DispatcherUnhandledException;
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

            if (this.CheckRunning())
            {
                IsOtherInstanceRunning = true;
                this.Shutdown();
            }
        }

        /// <summary>
        /// 已有进程在运行，本进程正在退出
        /// </summary>
        protected bool IsOtherInstanceRunning { get; private set; }

        /// <summary>
        /// 处理UI线程异常
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Current_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            try
            {
                var comEx = e.Exception as System.Runtime.InteropServices.COMException;
                // COM exceptions with this one error code are marked handled and the app keeps
                // running; others trigger browser shutdown and a crash log, with Handled left
                // false.
                if (comEx != null && comEx.ErrorCode == -2147221040)
                    e.Handled = true;
                else
                {
                    ShutDownCef();
                    Logger.LogCrash("UI线程崩溃", e.Exception);
                }
            }
            catch (Exception ex)
            {
               
            }
        }

        /// <summary>
        /// 处理非UI线程异常
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {

            try
            {
                // Browser shutdown comes first, so it runs even when the exception object is not
                // an Exception and nothing is logged.
                ShutDownCef();
                var ex = e.ExceptionObject as Exception;
                if (ex != null)
                {
                    Logger.LogCrash("非UI线程崩溃", ex);
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// 退出CEF 
        /// </summary>
        public virtual void ShutDownCef()
        {
        }
    }
}

/*
 * One shared instance keeps Notice, the marquee text, filled from HomeManager.GetImportantNotice.
 * Start stores the dialog service and replaces any earlier timer.
 */
using System;
using System.Linq;
using System.Threading;
using GalaSoft.MvvmLight;
using QuavoTor.Service.Diaglog;

namespace WelneTia.Logic.Manager
{
    /// <summary>
    /// 跑马灯服务：登录后定时取重要公告（393），主页滚动显示最新一条
    /// </summary>
    public class RunningManager : ObservableObject
    {
        private const int RefreshMilliseconds = 5 * 60 * 1000;
        private Timer _timer;
        private string _notice;

        public static RunningManager Current { get; } = new RunningManager();

        /// <summary>
        /// 启动服务的窗口的对话框服务
        /// </summary>
        public WindowDialogService DialogService { get; private set; }

        /// <summary>
        /// 跑马灯文字
        /// </summary>
        public string Notice
        {
            get { return _notice; }
            set { Set(() => Notice, ref _notice, value); }
        }

        /// <summary>
        /// 开始（或重新开始）定时取公告
        /// </summary>
        public void Start(WindowDialogService dialogService)
        {
            DialogService = dialogService;
            _timer?.Dispose();
            // A due time of 0 fetches immediately. The period is 5 * 60 * 1000 = 300000 ms, or
            // five minutes, and each refresh runs on a thread-pool thread.
            _timer = new Timer(_ => Refresh(), null, 0, RefreshMilliseconds);
        }

        private void Refresh()
        {
            // Failures are ignored, so Notice keeps its last value. Notice becomes null when items
            // is null or no item qualifies.
            HomeManager.GetImportantNotice(result =>
            {
                // 以“标题”结尾的是栏目标题，不是公告
                Notice = result.items?.FirstOrDefault(p => p.resname != null && !p.resname.EndsWith("标题"))?.resname;
            }, failed => { });
        }
    }
}

/*
 * Entry point that Burn loads. The constructor hands the engine wrapper to Model. Run builds the
 * window, starts detection, blocks in the WPF message loop, and then quits the engine with the
 * stored result.
 */
using System.Windows.Threading;
using CustomInstallUI;
using CustomInstallUI.ViewModel;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

[assembly: BootstrapperApplication(typeof(WixBA.CustomBootstrapperApplication))]

namespace WixBA
{
    /// <summary>
    /// Burn 创建的引导程序: 宿主按 BootstrapperCore 配置找到本程序集, 再按上面的程序集特性创建本类
    /// </summary>
    public class CustomBootstrapperApplication : BootstrapperApplication
    {
        public CustomBootstrapperApplication()
        {
            Model.Init(this);
        }

        /// <summary>
        /// 在 UI 线程上运行: 创建视图模型和主窗口, 开始检测, 运行窗口的消息循环, 结束后以安装结果退出引擎
        /// </summary>
        protected override void Run()
        {
            // Set before Detect, so the UI context already exists when detection events arrive.
            Model.UiContext = new DispatcherSynchronizationContext(Dispatcher.CurrentDispatcher);
            var view = new MainView(new MainViewModel());
            Model.CloseView = view.Close;
            view.Show();
            Engine.Detect();
            // Blocks here until the dispatcher shuts down. Only after that does Engine.Quit run,
            // with the status ApplyComplete stored if apply ran.
            Dispatcher.Run();
            Engine.Quit(Model.Result);
        }
    }
}

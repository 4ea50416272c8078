/*
 * Holds the running bootstrapper application in static state so the installer UI can reach it and
 * its Burn engine from anywhere. Init must run before Engine is read, because Engine dereferences
 * Bootstrapper and throws while it is null.
 */
using System;
using System.Threading;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace WixBA
{
    /// <summary>
    /// 正在运行的引导程序及其引擎
    /// </summary>
    public static class Model
    {
        public static BootstrapperApplication Bootstrapper { get; private set; }

        /// <summary>
        /// Burn 引擎, 由宿主在创建引导程序后设置
        /// </summary>
        public static Engine Engine
        {
            get { return Bootstrapper.Engine; }
        }

        /// <summary>
        /// UI线程上下文, 引擎线程的回调经它回到UI线程; 为空时就地执行
        /// </summary>
        public static SynchronizationContext UiContext { get; set; }

        /// <summary>
        /// 关闭主窗口
        /// </summary>
        public static Action CloseView { get; set; }

        /// <summary>
        /// 退出引擎时交给 Burn 的结果(HRESULT)
        /// </summary>
        public static int Result { get; set; }

        public static void Init(BootstrapperApplication bootstrapper)
        {
            Bootstrapper = bootstrapper;
        }

        public static void OnUI(Action action)
        {
            // Send blocks the calling engine thread until the action has run on the UI thread, so
            // anything it sets is ready when OnUI returns.
            if (UiContext == null) action();
            else UiContext.Send(_ => action(), null);
        }
    }
}

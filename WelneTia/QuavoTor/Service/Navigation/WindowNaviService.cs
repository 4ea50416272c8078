using System;
using System.Linq;
using System.Windows;
using QuavoTor.Common.Logging;
using QuavoTor.Model.Bindable;
using QuavoTor.View;

namespace QuavoTor.Service.Navigation
{
    /// <summary>
    /// 窗口导航：按窗口名（ViewMapping.Window_*，即窗口类名）创建窗口、传入参数并显示
    /// </summary>
    public class WindowNaviService
    {
        public static WindowNaviService Current { get; } = new WindowNaviService();

        public void Navigate(string windowName, DeliverModel deliver)
        {
            Navigate(windowName, deliver, false, false);
        }

        /// <summary>
        /// 打开窗口
        /// </summary>
        /// <param name="isDialog">以当前活动窗口为父窗口模态显示</param>
        /// <param name="isMaximized">最大化显示</param>
        public void Navigate(string windowName, DeliverModel deliver, bool isDialog, bool isMaximized)
        {
            var type = Config.CurrentAssembly.GetType($"{Consts.MainProject}.View.{windowName}")
                ?? Config.CurrentAssembly.GetType($"{Consts.SharedProject}.View.{windowName}");
            var window = type == null ? null : Activator.CreateInstance(type) as Window;
            if (window == null)
            {
                Logger.LogError("找不到窗口：" + windowName);
                return;
            }
            Show(window, deliver, isDialog, isMaximized);
        }

        public void Navigate<TWindow>() where TWindow : Window, new()
        {
            Show(new TWindow(), null, false, false);
        }

        /// <summary>
        /// 只关闭该名字的窗口，不退出程序
        /// </summary>
        /// <param name="forceClosed">设置窗口的 ForceClosed</param>
        public void CloseOnly(string windowName, bool forceClosed)
        {
            foreach (var window in Application.Current.Windows.OfType<Window>().Where(w => w.GetType().Name == windowName).ToList())
            {
                if (window is BaseWindow)
                {
                    (window as BaseWindow).ForceClosed = forceClosed;
                }
                window.Close();
            }
        }

        private static void Show(Window window, DeliverModel deliver, bool isDialog, bool isMaximized)
        {
            (window as BaseWindow)?.Init(deliver);
            if (isMaximized)
            {
                window.WindowState = WindowState.Maximized;
            }
            var owner = Application.Current.Windows.OfType<Window>().FirstOrDefault(w => w.IsActive && w != window);
            if (isDialog && owner != null)
            {
                window.Owner = owner;
                window.ShowDialog();
            }
            else
            {
                window.Show();
            }
        }
    }
}

using System;
using System.Runtime.InteropServices;
using System.Windows.Interop;

namespace QuavoTor.Module.IM
{
    /// <summary>
    /// 全局热键：按下时触发 OnHotKey（界面线程）
    /// </summary>
    public class HotKey
    {
        private const int WM_HOTKEY = 0x0312;
        private static int _lastId;
        private readonly int _id;

        [DllImport("user32.dll")]
        private static extern bool RegisterHotKey(IntPtr hWnd, int id, uint fsModifiers, uint vk);

        public event Action OnHotKey;

        /// <param name="modifiers">MOD_ALT 1, MOD_CONTROL 2, MOD_SHIFT 4</param>
        /// <param name="virtualKey">虚拟键码</param>
        public HotKey(uint modifiers, uint virtualKey)
        {
            _id = ++_lastId;
            // 不挂窗口时热键消息投递到本线程的消息队列
            RegisterHotKey(IntPtr.Zero, _id, modifiers, virtualKey);
            ComponentDispatcher.ThreadFilterMessage += (ref MSG msg, ref bool handled) =>
            {
                if (msg.message == WM_HOTKEY && (int)msg.wParam == _id)
                {
                    OnHotKey?.Invoke();
                    handled = true;
                }
            };
        }
    }
}

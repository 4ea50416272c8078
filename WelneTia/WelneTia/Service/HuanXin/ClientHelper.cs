/*
 * Binds managed code through P/Invoke to the native Dll\HxAdapter.dll, which handles login,
 * sending and loading chat messages, and managing conversations. Strings are marshalled as ANSI.
 * The delegate types here are the shapes native code calls back with: some are registered once
 * through SetReceiveCallBack and SetConnectCallBack, and others are passed with each send. Native
 * calls that return an IntPtr report the byte length of the data through a ref parameter.
 */
using System;
using System.Runtime.InteropServices;

namespace WelneTia.Service.HuanXin
{
    /// <summary>
    /// The explicit numbers fix the integer values that the native side reports through
    /// ConnectCallback, so renumbering them would break that match.
    /// </summary>
    public enum ConnectError
    {
        USER_REMOVED = 0,//帐号被删除
        USER_LOGIN_ANOTHER_DEVICE = 1,//帐号已经异地登录了
        SERVER_UNKNOWN_ERROR = 2,//服务器错误
        UNKNOWNN_ERROR =3,//其他错误
    }

    public enum SearchDirection
    {
        UP,
        DOWN
    }

    /// <summary>
    /// A delegate handed to native code must stay referenced from managed code for as long as
    /// native code may call it, or the garbage collector can reclaim it.
    /// </summary>
    public delegate void SendCallback(IntPtr msgid, int length, bool bflag);

    public delegate void ReceiveCallback(IntPtr msgbody, int length);

    public delegate void ConnectCallback(bool bconnect, ConnectError connerror);

    public static class HuanxinDllWrapper
    {
        /// <summary>
        /// CharSet.Ansi converts strings to the system ANSI code page, so characters outside that
        /// code page are not preserved. Bool results use the default four-byte Win32 BOOL
        /// marshalling.
        /// </summary>
        [DllImport(@"Dll\HxAdapter.dll", CharSet = CharSet.Ansi)]
        public static extern bool Login(string name, string pwd, string appdir, string appkey);

        [DllImport(@"Dll\HxAdapter.dll", CharSet = CharSet.Ansi)]
        public static extern bool Logout();

        [DllImport(@"Dll\HxAdapter.dll", CharSet = CharSet.Ansi)]
        public static extern void SendFileMessage(string sendto, Byte[] msgbody, QuavoTor.Module.IM.Msg.MsgType msgtype, SendCallback sendcallback);

        [DllImport(@"Dll\HxAdapter.dll", CharSet = CharSet.Ansi)]
        public static extern void SendTextMessage(string sendto, Byte[] msgbody, Int32 length, SendCallback sendcallback);

        [DllImport(@"Dll\HxAdapter.dll", CharSet = CharSet.Ansi)]
        public static extern void SendVoiceMessage(string sendto, Byte[] msgbody, Int32 duration, SendCallback sendcallback);

        [DllImport(@"Dll\HxAdapter.dll", CharSet = CharSet.Ansi)]
        public static extern bool SetReceiveCallBack(ReceiveCallback callback);

        [DllImport(@"Dll\HxAdapter.dll", CharSet = CharSet.Ansi)]
        public static extern bool SetConnectCallBack(ConnectCallback callback);

        [DllImport(@"Dll\HxAdapter.dll", CharSet = CharSet.Ansi)]
        public static extern Int32 GetMessageCount(string sendto);

        [DllImport(@"Dll\HxAdapter.dll", CharSet = CharSet.Ansi)]
        public static extern bool ClearAllMessages(string sendto);

        /// <summary>
        /// The returned pointer refers to native memory. The call sets length, msgtype and msgtime,
        /// and length tells the caller how many bytes to read from that pointer.
        /// </summary>
        [DllImport(@"Dll\HxAdapter.dll", CharSet = CharSet.Ansi)]
        public static extern IntPtr LoadMoreMessage(string sendto, long time, SearchDirection direction, ref Int32 length, ref QuavoTor.Module.IM.Msg.MsgType msgtype, ref Int64 msgtime);

        [DllImport(@"Dll\HxAdapter.dll", CharSet = CharSet.Ansi)]
        public static extern bool RemoveMessage(string sendto, string msgid);

        [DllImport(@"Dll\HxAdapter.dll", CharSet = CharSet.Ansi)]
        public static extern bool MarkAllMessagesAsRead(string sendto);

        [DllImport(@"Dll\HxAdapter.dll", CharSet = CharSet.Ansi)]
        public static extern IntPtr GetLatestMessage(string sendto, ref Int32 length, ref QuavoTor.Module.IM.Msg.MsgType msgtype, ref Int64 msgtime);

        [DllImport(@"Dll\HxAdapter.dll", CharSet = CharSet.Ansi)]
        public static extern IntPtr LoadMoreMessage(string sendto, Int32 count, Int64 time, SearchDirection direction, ref Int32 length);

        [DllImport(@"Dll\HxAdapter.dll", CharSet = CharSet.Ansi)]
        public static extern IntPtr GetAllChatUser(ref Int32 length);

        /// <summary>
        /// 删除会话
        /// </summary>
        [DllImport(@"Dll\HxAdapter.dll", CharSet = CharSet.Ansi)]
        public static extern void DeleteConversation(string sendto, bool bclearmsg);
    }
}

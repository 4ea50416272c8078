using GalaSoft.MvvmLight;
using NIM.Session;
using QuavoTor.Module.IM.Contact;

namespace QuavoTor.Module.IM
{
    /// <summary>
    /// 会话的未读消息提示
    /// </summary>
    public class UnreadMsgNotificationTip : ObservableObject
    {
        private int _unreadCount;

        public UnreadMsgNotificationTip(BaseContact contact, SessionInfo sessionInfo)
        {
            Contact = contact;
            SessionInfo = sessionInfo;
        }

        public BaseContact Contact { get; }

        public SessionInfo SessionInfo { get; }

        /// <summary>
        /// 未读条数
        /// </summary>
        public int UnreadCount
        {
            get { return _unreadCount; }
            set { Set(() => UnreadCount, ref _unreadCount, value); }
        }

        /// <summary>
        /// 清零未读
        /// </summary>
        /// <param name="isSync">是否通知同步未读数</param>
        public void ResetUnread(bool isSync)
        {
            UnreadCount = 0;
            if (isSync)
            {
                HimMsgAdapter.SyncUnreadMsgInfoEvent?.Invoke();
            }
        }
    }
}

/*
 * Shared base for chat contacts: it holds the id, a display name that falls back to the id, an
 * icon address and a selection flag. NickName and IsSelected raise change notification, so bound
 * lists update when they change.
 */
using GalaSoft.MvvmLight;

namespace QuavoTor.Module.IM.Contact
{
    /// <summary>
    /// 聊天联系人：好友或群
    /// </summary>
    public abstract class BaseContact : ObservableObject
    {
        private string _nickName;
        private bool _isSelected;

        /// <summary>
        /// Only subclasses construct contacts; Id and IconUrl are plain properties and don't notify
        /// when they are changed later.
        /// </summary>
        protected BaseContact(string id, string nickName = null)
        {
            Id = id;
            // 没有昵称时显示账号
            NickName = string.IsNullOrEmpty(nickName) ? id : nickName;
        }

        /// <summary>
        /// 账号或群Id
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// 昵称
        /// </summary>
        public string NickName
        {
            get { return _nickName; }
            set { Set(() => NickName, ref _nickName, value); }
        }

        /// <summary>
        /// 头像
        /// </summary>
        public string IconUrl { get; set; }

        /// <summary>
        /// 建群时是否选中
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set { Set(() => IsSelected, ref _isSelected, value); }
        }
    }
}

/*
 * Singleton IM client around the NIM SDK: after login it loads friends and recent sessions into
 * two observable collections that the chat views bind to. Collection updates made from SDK
 * callbacks go through CommonHelper.InvokeOnUI. AddConversation, GetOrCreateConversation and
 * LoadAllFriendList skip ids that are already listed. The dialog service follows whichever window
 * is active, and each send result is passed to every conversation.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using Newtonsoft.Json;
using NIM;
using NIM.Session;
using NIM.Team;
using QuavoTor.Common.Logging;
using QuavoTor.Common.Utility;
using QuavoTor.Module.IM.Contact;
using QuavoTor.Module.IM.Conversation;
using QuavoTor.Service.Diaglog;
using QuavoTor.View;

namespace QuavoTor.Module.IM
{
    /// <summary>
    /// 惠聊客户端：登录、好友、会话、群
    /// </summary>
    public class HIMClient
    {
        /// <summary>
        /// 截图热键 Ctrl+Alt+A
        /// </summary>
        private const uint MOD_CONTROL_ALT = 2 | 1;
        /// <summary>
        /// Used with modifier value 3, the Windows MOD_CONTROL (2) and MOD_ALT (1) flags combined;
        /// 0x41 is the virtual-key code of A.
        /// </summary>
        private const uint VK_A = 0x41;

        /// <summary>
        /// DialogService rebuilds this whenever the owner window changes; _dialogOwner records the
        /// window it belongs to.
        /// </summary>
        private HIMChatDialogService _dialogService;
        private object _dialogOwner;
        private HotKey _shotHotKey;

        /// <summary>
        /// Built by the static initializer; the private constructor runs Init, so the send-result
        /// handler is attached and the emoji are loaded before Instance is first read.
        /// </summary>
        public static HIMClient Instance { get; } = new HIMClient();

        private HIMClient()
        {
            Init();
        }

        /// <summary>
        /// 是否已登录
        /// </summary>
        public bool IsLogined { get; private set; }

        /// <summary>
        /// 当前用户
        /// </summary>
        public P2pContact UserContact { get; private set; }

        /// <summary>
        /// 好友
        /// </summary>
        public ObservableCollection<P2pContact> AllFriendContacts { get; } = new ObservableCollection<P2pContact>();

        /// <summary>
        /// 会话列表，最近的在前
        /// </summary>
        public ObservableCollection<BaseConversation> ConversationList { get; } = new ObservableCollection<BaseConversation>();

        /// <summary>
        /// 当前打开的会话
        /// </summary>
        public BaseConversation CurrentSelectedConversation { get; set; }

        /// <summary>
        /// 全部表情
        /// </summary>
        public List<Emoji> AllEmoticons { get; private set; }

        /// <summary>
        /// 聊天页是否打开
        /// </summary>
        public bool ChatPageIsOpen { get; set; }

        /// <summary>
        /// 能否发优惠券红包
        /// </summary>
        public bool IsCanIssueCoupon { get; set; } = true;

        /// <summary>
        /// 聊天弹出页挂在当前窗口（首页）上，窗口换了就重建
        /// </summary>
        public HIMChatDialogService DialogService
        {
            get
            {
                // Prefers the active BaseWindow and falls back to MainWindow only if it is a
                // BaseWindow; owner is null when there is no Application or no such window.
                var owner = Application.Current?.Windows.OfType<BaseWindow>().FirstOrDefault(w => w.IsActive) ?? Application.Current?.MainWindow as BaseWindow;
                // A new service is made only when the owner changes, so repeated reads from the
                // same window reuse it; with a null owner the last service is returned, which is
                // null if none was ever made.
                if (owner != null && owner != _dialogOwner)
                {
                    _dialogOwner = owner;
                    _dialogService = new HIMChatDialogService(owner);
                    // Keeps ChatPageIsOpen in step with the pop-up's open state, which is how the
                    // flag set by HIMChatPage.Init is cleared.
                    _dialogService.IsOpenChangedEvent = isOpen => ChatPageIsOpen = isOpen;
                }
                return _dialogService;
            }
        }

        /// <summary>
        /// 截图热键
        /// </summary>
        public HotKey ShotHotKey
        {
            get { return _shotHotKey ?? (_shotHotKey = new HotKey(MOD_CONTROL_ALT, VK_A)); }
        }

        /// <summary>
        /// 初始化：接收发送结果，读取表情
        /// </summary>
        public void Init()
        {
            // Removing before adding keeps a single subscription when Init runs again, so each
            // send result is handled once.
            TalkAPI.OnSendMessageCompleted -= OnSendMessageCompleted;
            TalkAPI.OnSendMessageCompleted += OnSendMessageCompleted;
            // Reset first, so a missing file or a failed parse leaves an empty list rather than
            // null or stale entries.
            AllEmoticons = new List<Emoji>();
            try
            {
                // 用户目录没有时读程序带的 Resource/data/emoji.json
                var file = File.Exists(Config.Path_EmojiCode) ? Config.Path_EmojiCode : Path.Combine(Config.ExeFolder, "Resource", "data", "emoji.json");
                // Path_EmojiCode is used when it exists; if neither file exists the list stays
                // empty.
                if (File.Exists(file))
                {
                    // A null result or null list falls back to the empty list; only JsonException
                    // is caught below.
                    AllEmoticons = JsonConvert.DeserializeObject<EmoticonList<Emoji>>(File.ReadAllText(file))?.list?.ToList() ?? AllEmoticons;
                }
            }
            catch (JsonException e)
            {
                Logger.LogException("惠聊表情读取失败", e);
            }
        }

        #region 登录

        /// <summary>
        /// 用惠聊账号登录；未开启惠聊（IS_ENABLED_HIM 不为 "1"）时不登录
        /// </summary>
        public void Login()
        {
            if (!Config.IsEnableHim) return;
            ClientAPI.Login(Config.AppKey, HIMConfig.Username, HIMConfig.Password, (code, accountId) =>
            {
                // Set inside the SDK callback, so IsLogined shows the outcome only after the
                // callback has run.
                IsLogined = code == ResponseCode.RES_SUCCESS;
                if (IsLogined)
                {
                    // Friends and sessions load only after a successful login; each load finishes
                    // in its own callback, in no fixed order.
                    UserContact = new P2pContact(accountId);
                    LoadAllFriendList();
                    LoadAllConversationList();
                }
                else
                {
                    Logger.LogError($"惠聊登录失败：{code}");
                }
            });
        }

        public void Logout()
        {
            // IsLogined is cleared in the logout callback, while the user and both lists are
            // cleared right away.
            ClientAPI.Logout(code => IsLogined = false);
            UserContact = null;
            CommonHelper.InvokeOnUI(() => AllFriendContacts.Clear());
            ClearConversationList();
        }

        /// <summary>
        /// 未登录时先登录，返回是否已登录
        /// </summary>
        public bool CheckLoginStatusAndLogin()
        {
            // Returns IsLogined as it stands when Login returns; the result depends on whether the
            // login callback has already run.
            if (!IsLogined)
            {
                Login();
            }
            return IsLogined;
        }

        #endregion

        #region 好友

        public void LoadAllFriendList()
        {
            FriendAPI.GetFriendsList(ids => CommonHelper.InvokeOnUI(() =>
            {
                // Only ids not already present are added, so reloading doesn't duplicate friends;
                // contacts for ids no longer returned are kept.
                foreach (var id in ids.Where(id => !AllFriendContacts.Any(f => f.Id == id)))
                {
                    AllFriendContacts.Add(new P2pContact(id));
                }
            }));
        }

        /// <summary>
        /// 好友联系人；不是好友时 isCreate 为 true 则新建一个
        /// </summary>
        public P2pContact GetFriendContact(string id, bool isCreate = false, System.Action<P2pContact> callback = null)
        {
            var contact = AllFriendContacts.FirstOrDefault(f => f.Id == id);
            // A created contact is not added to AllFriendContacts, so each call for a non-friend
            // id returns a new object; a null or empty id never creates one.
            if (contact == null && isCreate && !string.IsNullOrEmpty(id))
            {
                // The logged-in user's own id maps to UserContact instead of a new object.
                contact = id == UserContact?.Id ? UserContact : new P2pContact(id);
            }
            // The callback runs synchronously with the same result, which may be null.
            callback?.Invoke(contact);
            return contact;
        }

        /// <summary>
        /// 清除建群时的选中
        /// </summary>
        public void ResetAllSelectedP2pContact()
        {
            foreach (var contact in AllFriendContacts)
            {
                contact.IsSelected = false;
            }
        }

        #endregion

        #region 会话

        public void LoadAllConversationList()
        {
            SessionAPI.QueryAllRecentSession((unreadCount, sessions) =>
            {
                foreach (var session in sessions)
                {
                    // Team sessions need an extra asynchronous lookup for the group name, so they
                    // may join the list after later single-chat sessions; a null team is skipped.
                    if (session.SessionType == NIMSessionType.Team)
                    {
                        TeamAPI.QueryTeamInfo(session.Id, team =>
                        {
                            if (team != null) AddConversation(new TeamContact(team.TeamId, team.Name), session);
                        });
                    }
                    else
                    {
                        AddConversation(GetFriendContact(session.Id, true), session);
                    }
                }
            });
        }

        private void AddConversation(BaseContact contact, SessionInfo session)
        {
            CommonHelper.InvokeOnUI(() =>
            {
                // The check runs on the UI thread, so duplicate ids from repeated loads are
                // dropped.
                if (!ConversationList.Any(c => c.Id == contact.Id))
                {
                    (contact as TeamContact)?.RefreshAllTeamMemberInfo();
                    // The conversation is appended at the end, unlike GetOrCreateConversation; a
                    // team's members are refreshed just before it is added.
                    ConversationList.Add(CreateConversation(contact, session));
                }
            });
        }

        /// <summary>
        /// 取会话，没有则新建并放到最前
        /// </summary>
        public BaseConversation GetOrCreateConversation(BaseContact contact)
        {
            if (contact == null) return null;
            var conversation = ConversationList.FirstOrDefault(c => c.Id == contact.Id);
            if (conversation == null)
            {
                // For a single chat the existing friend object is used when there is one, so the
                // conversation shares that friend's contact; otherwise the given contact is kept.
                conversation = CreateConversation(contact is P2pContact ? GetFriendContact(contact.Id) ?? contact : contact, null);
                ConversationList.Insert(0, conversation);
            }
            return conversation;
        }

        private static BaseConversation CreateConversation(BaseContact contact, SessionInfo session)
        {
            // Every contact that is not a TeamContact is treated as a single chat and cast to
            // P2pContact.
            if (contact is TeamContact)
            {
                return new TeamConversation((TeamContact)contact, session);
            }
            return new P2PConversation((P2pContact)contact, session);
        }

        public void MoveTopConversation(BaseConversation conversation)
        {
            var index = ConversationList.IndexOf(conversation);
            // index > 0 skips both -1 (not in the list) and 0 (already on top). For example, index
            // 3 moves to 0 and the items that were at 0–2 each shift down one.
            if (index > 0)
            {
                ConversationList.Move(index, 0);
            }
        }

        public void DeleteConversation(BaseConversation conversation)
        {
            ConversationList.Remove(conversation);
            // The selection is cleared only when the removed conversation was the current one.
            if (CurrentSelectedConversation == conversation)
            {
                CurrentSelectedConversation = null;
            }
        }

        public void ClearConversationList()
        {
            // The list is cleared on the UI thread, but the selection is reset at once on the
            // calling thread.
            CommonHelper.InvokeOnUI(() => ConversationList.Clear());
            CurrentSelectedConversation = null;
        }

        private void OnSendMessageCompleted(string clientMsgId, ResponseCode code)
        {
            CommonHelper.InvokeOnUI(() =>
            {
                foreach (var conversation in ConversationList)
                {
                    // Every conversation receives the message id and success flag; matching the id
                    // to its own messages is left to OnSendCompleted.
                    conversation.OnSendCompleted(clientMsgId, code == ResponseCode.RES_SUCCESS);
                }
            });
        }

        #endregion

        #region 群

        /// <summary>
        /// 建群，成功后群会话放到最前
        /// </summary>
        public void CreateTeam(string[] uids, string teamName)
        {
            TeamAPI.CreateTeam(teamName, uids, (code, team) =>
            {
                // Failures are only logged, and the caller gets no result.
                if (code != ResponseCode.RES_SUCCESS)
                {
                    Logger.LogError($"创建群失败：{code}");
                    return;
                }
                // On success the new group becomes a TeamContact, its members are loaded, and
                // GetOrCreateConversation puts it on top unless a conversation with that id
                // already exists.
                CommonHelper.InvokeOnUI(() =>
                {
                    var contact = new TeamContact(team.TeamId, team.Name);
                    contact.RefreshAllTeamMemberInfo();
                    GetOrCreateConversation(contact);
                });
            });
        }

        /// <summary>
        /// 拉人进群，成功后刷新群成员
        /// </summary>
        public void AddToTeam(string[] uids, string teamId)
        {
            // On success only a team conversation that is already listed gets its members
            // refreshed, and the refresh switches to the UI thread itself; failures are only
            // logged.
            TeamAPI.Invite(teamId, uids, (code, team) =>
            {
                if (code != ResponseCode.RES_SUCCESS)
                {
                    Logger.LogError($"添加群成员失败：{code}");
                    return;
                }
                (ConversationList.FirstOrDefault(c => c.Id == teamId)?.Contact as TeamContact)?.RefreshAllTeamMemberInfo();
            });
        }

        #endregion
    }
}

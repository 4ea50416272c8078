/*
 * Backs one chat session's view model. It holds the observable message list the UI binds to, sends
 * text, file, custom and tip messages through the NIM TalkAPI, and pages message history from the
 * local store with MessagelogAPI. Outgoing messages are added at once with Sending status, and
 * OnSendCompleted later finds them by client message id to mark success or failure. Models added
 * by receiving, by text, file and custom sends, and by history loads hook their OnRemoveMessage to
 * RemoveMsg, which deletes the local log entry and then drops the item on the UI thread.
 * LoadHistoryMsg without isLoadMore fills the list oldest-first, and LoadMoreMsgCmd then fetches
 * earlier pages and places them above it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuavoTor.Common.Utility;
using QuavoTor.Module.IM.Contact;
using QuavoTor.Module.IM.Msg;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using NIM;
using NIM.Messagelog;
using NIM.Session;
using NIM.Team;
using QuavoTor.Common.Logging;
using QuavoTor.Global.Extension;
using System.Collections.ObjectModel;
using System.IO;

namespace QuavoTor.Module.IM.Conversation
{
    public abstract class BaseConversation : ObservableObject
    {
        /// <summary>
        /// Page size for history queries, passed as the query limit. A result of exactly 20 shows
        /// the load-more control, and fewer means the history is exhausted.
        /// </summary>
        private const int LOAD_MESSAGE_COUNT = 20;

        #region Command

        /// <summary>
        /// 移除聊天
        /// </summary>
        private RelayCommand<object> _removeChatClientCmd;

        /// <summary>
        /// 加载更多历史记录
        /// </summary>
        private RelayCommand _loadMoreMsgCmd;

        #endregion

        /// <summary>
        /// 是否显示加载更多
        /// </summary>
        private bool _isShowLoadMore;

        /// <summary>
        /// 是否显示加载完毕
        /// </summary>
        private bool _isShowUnLoadMore;

        /// <summary>
        /// 昵称
        /// </summary>
        private string _nickName;

        /// <summary>
        /// Created in the constructor from the contact and the optional session info, so it is set
        /// before any binding reads it.
        /// </summary>
        private UnreadMsgNotificationTip _unreadMsgTip;

        /// <summary>
        /// Supplied by each subclass and passed, together with Id, to every SDK call made here.
        /// </summary>
        public abstract NIM.Session.NIMSessionType SessionType { get; }

        /// <summary>
        /// 聊天联系人
        /// </summary>
        public BaseContact Contact { get; set; }

        /// <summary>
        /// 聊天消息
        /// </summary>
        private ObservableCollection<HIMMsgModel> _chatMsgList = new ObservableCollection<HIMMsgModel>();


        /// <summary>
        /// contact must not be null, because Id is copied from contact.Id and later addresses every
        /// send, query and pin. A null sessionInfo is passed through to the tip unchanged.
        /// </summary>
        public BaseConversation(BaseContact contact, SessionInfo sessionInfo = null)
        {
            this.Contact = contact;
            Id = contact.Id;

            UnreadMsgTip = new UnreadMsgNotificationTip(this.Contact, sessionInfo);
        }

        public UnreadMsgNotificationTip UnreadMsgTip
        {
            get { return _unreadMsgTip; }
            set { Set(() => UnreadMsgTip, ref _unreadMsgTip, value); }
        }

        /// <summary>
        /// 聊天消息
        /// </summary>
        public ObservableCollection<HIMMsgModel> ChatMsgList
        {
            get { return _chatMsgList; }
            set { Set(() => ChatMsgList, ref _chatMsgList, value); }
        }

        /// <summary>
        /// id
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// 昵称
        /// </summary>
        public string NickName
        {
            get { return _nickName; }
            set
            {
                Set(() => NickName, ref _nickName, value);
            }
        }

        /// <summary>
        /// 是否显示加载更多
        /// </summary>
        public bool IsShowLoadMore
        {
            get { return _isShowLoadMore; }
            set { Set(() => IsShowLoadMore, ref _isShowLoadMore, value); }
        }

        /// <summary>
        /// 是否显示加载完毕
        /// </summary>
        public bool IsShowUnLoadMore
        {
            get { return _isShowUnLoadMore; }
            set
            {
                Set(() => IsShowUnLoadMore, ref _isShowUnLoadMore, value);
            }
        }

        #region Command

        /// <summary>
        /// 移除聊天
        /// </summary>
        public RelayCommand<object> RemoveChatClientCmd
        {
            get
            {
                // Created once on first access. The command argument is ignored. Deletion goes
                // through the client only when the login check passes.
                return _removeChatClientCmd ?? (_removeChatClientCmd = new RelayCommand<object>(obj =>
                {
                    //判断登陆状态
                    if (HIMClient.Instance.CheckLoginStatusAndLogin())
                    {
                        HIMClient.Instance.DeleteConversation(this);
                    }
                }));
            }
        }

        /// <summary>
        /// 加载更多历史记录
        /// </summary>
        public RelayCommand LoadMoreMsgCmd
        {
            get
            {
                // Uses the first item as the paging anchor, because history pages are inserted at
                // index 0 and so it is the oldest message shown. Its SendDate becomes the query's
                // time bound. An empty list does nothing.
                return _loadMoreMsgCmd ?? (_loadMoreMsgCmd = new RelayCommand(() =>
                {
                    if (ChatMsgList.Count > 0)
                    {
                        var model = ChatMsgList.FirstOrDefault();
                        if (model != null) LoadHistoryMsg(model.SendDate.ToUtcTimeLong(), true, model.MsgId);
                    }
                }));
            }
        }

        #endregion


        /// <summary> 清楚历史记录
        /// </summary>
        public void ClearHistoryMsg()
        {
        }

        /// <summary>
        /// 收到消息处理
        /// </summary>
        /// <param name="messageContent"></param>
        public virtual void OnReceived(NIMIMMessage messageContent)
        {
            // Live messages are appended at the end. The IsShowTime and ShowTimeType flags that
            // history loading sets are not set here.
            var model = new HIMMsgModel(messageContent);
            model.OnRemoveMessage += RemoveMsg;
            ChatMsgList.Add(model);
        }

        /// <summary>
        /// 消息发送完成的回调
        /// </summary>
        /// <param name="msgId">消息唯一id</param>
        /// <param name="success">是否发送成功</param>
        public virtual void OnSendCompleted(string msgId, bool success)
        {
            // LastOrDefault searches from the newest end, so the most recent model with this
            // client id is updated. Ids that match no model are ignored. Both branches copy msgId
            // into MsgId, which RemoveMsg matches on later.
            var msg = ChatMsgList.LastOrDefault(m => m.Data.ClientMsgID == msgId);
            if (msg != null)
            {
                if (success)
                {
                    msg.Status = MsgStatus.Success;
                    msg.MsgId = msgId;
                }
                else
                {
                    msg.Status = MsgStatus.Fail;
                    msg.MsgId = msgId;
                }
            }
        }

        public void PinOnTop()
        {
            // The pin flag is always true here, and the empty callback discards the result and the
            // unread counts.
            SessionAPI.PinSessionOnTop(SessionType, Id, true, (rescode, result, totalUnreadCounts) => { });
        }

        /// <summary>
        /// Handles a model's OnRemoveMessage. The local log entry is deleted first, and the model
        /// leaves the list only after the SDK reports success. On any other code the list is
        /// unchanged and the handler stays attached.
        /// </summary>
        protected virtual void RemoveMsg(string msgId)
        {
            //移除消息
            var msg = ChatMsgList.FirstOrDefault(c => c.MsgId == msgId);
            if (msg != null)
            {
                MessagelogAPI.DeleteSpecifiedMsglog(Contact.Id, SessionType, msgId, (code, mId) =>
                {
                    // The SDK callback is marshalled to the UI thread before the bound collection
                    // is changed.
                    CommonHelper.InvokeOnUI(() =>
                    {
                        if (code == ResponseCode.RES_SUCCESS)
                        {
                            msg.OnRemoveMessage -= RemoveMsg;
                            ChatMsgList.Remove(msg);
                        }
                    });
                });
            }
        }

        #region 发送消息

        /// <summary>
        /// 发送文本消息
        /// </summary>
        /// <param name="msgBody">消息内容</param>
        public void SendTextMessage(string msgBody)
        {
            try
            {
                // The push text is "nickname：body". When UserContact is null, the ?. yields null,
                // which interpolates as an empty string, so only "：body" remains.
                var msg = new NIMTextMessage
                {
                    SessionType = SessionType,
                    ReceiverID = Id,
                    TextContent = msgBody,
                    ResendFlag = 0,
                    SenderID = HIMConfig.Username,
                    PushContent = $"{HIMClient.Instance.UserContact?.NickName}{"："}{msgBody}",
                    TimeStamp = DateTime.Now.ToUtcTimeLong(),
                };
                // Added before sending so the bubble appears immediately in Sending state.
                // OnSendCompleted later flips it to Success or Fail by ClientMsgID.
                var model = new HIMMsgModel(msg) { Status = MsgStatus.Sending };
                model.OnRemoveMessage += RemoveMsg;
                ChatMsgList.Add(model);
                TalkAPI.SendMessage(msg);
            }
            catch (Exception e)
            {
                // Exceptions are logged and swallowed. If one is thrown after the Add, the model
                // stays in the list with Sending status.
                Logger.Log(LogType.Exception, e.Message, e);
            }
        }

        /// <summary>
        /// 发送文件消息
        /// </summary>
        /// <param name="fileName">文件名</param>
        /// <param name="isImage">是否是图片</param>
        public void SendFileMessage(string fileName, bool isImage = false)
        {
            try
            {
                NIMIMMessage msg;
                // Only the message type and the push wording differ between image and file. All
                // other fields are set in common below.
                if (isImage)
                {
                    msg = new NIMImageMessage    //图片消息
                    {
                        PushContent =
             $"{HIMClient.Instance.UserContact?.NickName}{"："}{HIMClient.Instance.UserContact?.NickName}{"发来了一张图片"}",

                    };
                }
                else
                {
                    msg = new NIMFileMessage     //文件消息
                    {
                        PushContent =
      $"{HIMClient.Instance.UserContact?.NickName}{"："}{HIMClient.Instance.UserContact?.NickName}{"发来了一个文件"}",


                    };
                }
                // Path.GetExtension includes the leading dot, for example ".png", and is empty
                // when the name has no extension.
                msg.LocalExtension = Path.GetExtension(fileName);
                msg.SessionType = SessionType;
                msg.ReceiverID = Id;
                msg.LocalFilePath = fileName;
                msg.SenderID = HIMConfig.Username;
                msg.TimeStamp = DateTime.Now.ToUtcTimeLong();
                var model = new HIMMsgModel(msg) { Status = MsgStatus.Sending };
                model.OnRemoveMessage += RemoveMsg;
                ChatMsgList.Add(model);
                // The progress callback sets DownloadStatus once deltaSize equals totalSize. Calls
                // where the two differ leave it unchanged.
                TalkAPI.SendMessage(msg, (deltaSize, totalSize, progressData) =>
                {
                    if (deltaSize == totalSize)
                    {
                        model.DownloadStatus = true;
                    }
                });
            }
            catch (Exception e)
            {
                Logger.Log(LogType.Exception, e.Message, e);
            }
        }
        /// <summary>
        /// 发送自定义消息
        /// </summary>
        /// <param name="content">消息内容</param>
        public void SendCustomMessage(object content)
        {
            try
            {
                // The content is stored as a plain object. No push text is set for custom
                // messages.
                var msg = new NIMCustomMessage<object>()
                {

                    SessionType = SessionType,
                    ReceiverID = Id,
                    CustomContent = content,
                    SenderID = HIMConfig.Username,
                    TimeStamp = DateTime.Now.ToUtcTimeLong()

                };
                var model = new HIMMsgModel(msg) { Status = MsgStatus.Sending };
                model.OnRemoveMessage += RemoveMsg;
                ChatMsgList.Add(model);
                TalkAPI.SendMessage(msg);
            }
            catch (Exception e)
            {
                Logger.Log(LogType.Exception, e.Message, e);
            }
        }

        /// <summary>
        /// 发送Tip消息
        /// </summary>
        public void SendTipMessage(string tips)
        {
            try
            {
                var msg = new NIMTipMessage
                {
                    TextContent = tips,
                    SessionType = SessionType,
                    ReceiverID = Id,
                    TimeStamp = DateTime.Now.ToUtcTimeLong(),
                    SenderID = HIMConfig.Username,
                };
                // This model gets no OnRemoveMessage handler, so RemoveMsg is never reached for
                // tip messages.
                ChatMsgList.Add(new HIMMsgModel(msg) { Status = MsgStatus.Sending });

                TalkAPI.SendMessage(msg);
            }
            catch (Exception e)
            {
                Logger.Log(LogType.Exception, e.Message, e);
            }
        }
        #endregion
        private int GetSoundDuration(string path)
        {
            try
            {
                var player = new System.Windows.Media.MediaPlayer();
                player.Open(new Uri(path, UriKind.Relative));
                return Convert.ToInt32(player.NaturalDuration.TimeSpan.TotalSeconds);
            }
            catch (FileNotFoundException e)
            {
                Logger.Log(LogType.Exception, "语音没有发现", e);
            }
            catch (Exception ex)
            {
                Logger.Log(LogType.Exception, "语音加载异常", ex);
            }
            return 0;
        }
        /// <summary>
        /// 加载历史记录
        /// </summary>
        /// <param name="lastTime">最后的消息时间</param>
        /// <param name="isLoadMore">是否是加载更多</param>
        /// <param name="msgId">消息好</param>
        public void LoadHistoryMsg(long lastTime = 0, bool isLoadMore = false, string msgId = "")
        {
            // A fresh load empties the list and hides load-more before querying. A load-more call
            // keeps existing items and adds older ones above them.
            if (!isLoadMore)
            {
                ChatMsgList.Clear();
                IsShowLoadMore = false;
            }
            // Fetches up to 20 locally stored messages with lastTime as the time bound. All list
            // updates inside the callback are marshalled to the UI thread.
            MessagelogAPI.QueryMsglogLocally(Id, SessionType, LOAD_MESSAGE_COUNT, lastTime, ((code, accountId, sType, result) =>
            {
                if (result.MsglogCollection != null)
                {
                    CommonHelper.InvokeOnUI(() =>
                    {
                        // Order and insertion work together so the oldest message always ends at
                        // index 0. A fresh page is sorted ascending and appended. A load-more page
                        // is sorted descending and each item is inserted at 0. For example,
                        // existing [8] plus a page 5,6,7 is processed as 7,6,5 and yields
                        // [5,6,7,8].
                        var list = isLoadMore
                            ? result.MsglogCollection.OrderByDescending(m => m.TimeStamp)
                            : result.MsglogCollection.OrderBy(m => m.TimeStamp);
                        NIMIMMessage lastMessage = null;
                        // Captured once before the loop. On a fresh load it selects appending, and
                        // only while the list is still empty when the callback runs.
                        var isFirst = ChatMsgList.Count <= 0;
                        foreach (var data in list)
                        {
                            var msg = new HIMMsgModel(data)
                            {

                            };

                            if (lastMessage != null)
                            {
                                // The time is shown when this message is more than 300000
                                // timestamp units from the previous one in processing order. For
                                // example, 1,400,000 against 1,000,000 differs by 400,000, so it
                                // is shown. The first item of each page always shows its time.
                                msg.IsShowTime = 300000 < Math.Abs(lastMessage.TimeStamp - data.TimeStamp);
                            }
                            else
                            {
                                msg.IsShowTime = true;
                            }

                            //显示时间类型
                            if (msg.SendDate.ToString("yyyy-MM-dd") == DateTime.Now.ToString("yyyy-MM-dd"))
                            {
                                msg.ShowTimeType = "今天 HH:mm";
                            }
                            else
                            {
                                msg.ShowTimeType = "MM-dd HH:mm";
                            }

                            msg.OnRemoveMessage += RemoveMsg;
                            if (!isLoadMore && isFirst)
                            {
                                ChatMsgList.Add(msg);
                            }
                            else
                            {
                                ChatMsgList.Insert(0, msg);
                            }
                            lastMessage = data;
                        }
                        // A full page keeps load-more visible, since more history may exist. For
                        // example, 12 results hide load-more and show the end marker, but only if
                        // the list holds something.
                        IsShowLoadMore = result.Count == LOAD_MESSAGE_COUNT;
                        IsShowUnLoadMore = result.Count < LOAD_MESSAGE_COUNT && ChatMsgList.Count > 0;
                    });
                }
                else
                {
                    // With no collection returned, nothing is added. The end marker shows whenever
                    // the list already has items.
                    IsShowLoadMore = result.Count == LOAD_MESSAGE_COUNT;
                    IsShowUnLoadMore = ChatMsgList.Count > 0;
                }
            }));
        }
    }
}

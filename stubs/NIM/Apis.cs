// Stand-in for the NetEase IM SDK (NIM, not served here): login, friends, sending, the local
// message log, sessions and the file store (NOS). Nothing leaves the process: a login succeeds for
// any account given, sent messages go into an in-memory log per account that the history queries
// read, and files are "uploaded" by copying them to a store folder. Every call answers through its
// callback before it returns.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NIM.Messagelog;
using NIM.Session;
using NIM.SessionHistory;

namespace NIM
{
    public delegate void LoginResultDelegate(ResponseCode code, string accountId);

    public static class ClientAPI
    {
        /// <summary>The logged-in account id; null when logged out.</summary>
        public static string Account { get; private set; }

        public static void Login(string appKey, string account, string token, LoginResultDelegate handler)
        {
            if (string.IsNullOrEmpty(account))
            {
                handler?.Invoke(ResponseCode.RES_FAILED, account);
                return;
            }
            Account = account;
            handler?.Invoke(ResponseCode.RES_SUCCESS, account);
        }

        public static void Logout(Action<ResponseCode> handler)
        {
            Account = null;
            handler?.Invoke(ResponseCode.RES_SUCCESS);
        }
    }

    public static class FriendAPI
    {
        private static readonly Dictionary<string, List<string>> Friends = new Dictionary<string, List<string>>();

        public static void AddFriend(string accountId, Action<ResponseCode> handler)
        {
            var code = ResponseCode.RES_FAILED;
            lock (Friends)
            {
                if (ClientAPI.Account != null && !string.IsNullOrEmpty(accountId))
                {
                    if (!Friends.TryGetValue(ClientAPI.Account, out var list)) Friends[ClientAPI.Account] = list = new List<string>();
                    if (!list.Contains(accountId)) list.Add(accountId);
                    code = ResponseCode.RES_SUCCESS;
                }
            }
            handler?.Invoke(code);
        }

        /// <summary>The friends added, and the accounts this account has talked with one to one.</summary>
        public static void GetFriendsList(Action<string[]> handler)
        {
            string[] ids;
            lock (Friends)
            {
                ids = ClientAPI.Account != null && Friends.TryGetValue(ClientAPI.Account, out var list) ? list.ToArray() : new string[0];
            }
            var talked = MessagelogAPI.All().Where(m => m.SessionType == NIMSessionType.P2P).Select(m => m.TalkID);
            handler?.Invoke(ids.Union(talked).Where(id => !string.IsNullOrEmpty(id) && id != ClientAPI.Account).ToArray());
        }
    }

    /// <param name="uploadedSize">bytes uploaded so far; equals totalSize at the end</param>
    public delegate void ReportUploadProgressDelegate(long uploadedSize, long totalSize, object progressData);

    public delegate void SendMessageCompletedDelegate(string clientMsgId, ResponseCode code);

    public static class TalkAPI
    {
        /// <summary>Raised when a sent message has reached the log, or failed.</summary>
        public static event SendMessageCompletedDelegate OnSendMessageCompleted;

        public static void SendMessage(NIMIMMessage message, ReportUploadProgressDelegate progress = null)
        {
            if (string.IsNullOrEmpty(message.SenderID)) message.SenderID = ClientAPI.Account;
            // The session is seen from the sender: the receiver account, or the team.
            message.TalkID = message.ReceiverID;
            var code = ClientAPI.Account == null ? ResponseCode.RES_FAILED : Upload(message, progress);
            message.MsgLogStatus = code == ResponseCode.RES_SUCCESS ? NIMMsgLogStatus.Uploaded : NIMMsgLogStatus.FailSend;
            MessagelogAPI.Add(message);
            OnSendMessageCompleted?.Invoke(message.ClientMsgID, code);
        }

        private static ResponseCode Upload(NIMIMMessage message, ReportUploadProgressDelegate progress)
        {
            NIMMessageAttachment attachment = null;
            if (message is NIMFileMessage file) attachment = file.FileAttachment = new NIMMessageAttachment();
            else if (message is NIMImageMessage image) attachment = image.ImageAttachment = new NIMMessageAttachment();
            if (attachment == null) return ResponseCode.RES_SUCCESS;
            if (!File.Exists(message.LocalFilePath)) return ResponseCode.RES_FAILED;
            try
            {
                var stored = Path.Combine(Nos.NosAPI.StoreFolder, message.ClientMsgID + Path.GetExtension(message.LocalFilePath));
                Directory.CreateDirectory(Nos.NosAPI.StoreFolder);
                File.Copy(message.LocalFilePath, stored, true);
                attachment.Size = new FileInfo(stored).Length;
                attachment.DisplayName = Path.GetFileName(message.LocalFilePath);
                attachment.RemoteUrl = stored;
                progress?.Invoke(attachment.Size, attachment.Size, null);
                return ResponseCode.RES_SUCCESS;
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                return ResponseCode.RES_FAILED;
            }
        }
    }
}

namespace NIM.SessionHistory
{
    /// <summary>One page of a session's message log, newest first.</summary>
    public class MsglogQueryResult
    {
        public NIMIMMessage[] MsglogCollection { get; set; }
        public int Count { get; set; }
    }
}

namespace NIM.Messagelog
{
    public delegate void QueryMsglogResultDelegate(ResponseCode code, string accountId, NIMSessionType sessionType, MsglogQueryResult result);

    public delegate void OperateMsglogResultDelegate(ResponseCode code, string msgId);

    public static class MessagelogAPI
    {
        // The local message log of each account.
        private static readonly Dictionary<string, List<NIMIMMessage>> Logs = new Dictionary<string, List<NIMIMMessage>>();

        private static List<NIMIMMessage> Log
        {
            get
            {
                var account = ClientAPI.Account ?? "";
                if (!Logs.TryGetValue(account, out var log)) Logs[account] = log = new List<NIMIMMessage>();
                return log;
            }
        }

        internal static void Add(NIMIMMessage message)
        {
            lock (Logs) Log.Add(message);
        }

        internal static NIMIMMessage[] All()
        {
            lock (Logs) return Log.ToArray();
        }

        /// <summary>At most limit messages of the session older than anchorTime (all when it is 0).</summary>
        public static void QueryMsglogLocally(string accountId, NIMSessionType sessionType, int limit, long anchorTime, QueryMsglogResultDelegate handler)
        {
            NIMIMMessage[] page;
            lock (Logs)
            {
                page = Log.Where(m => m.TalkID == accountId && m.SessionType == sessionType && (anchorTime <= 0 || m.TimeStamp < anchorTime))
                    .OrderByDescending(m => m.TimeStamp).Take(limit).ToArray();
            }
            handler?.Invoke(ResponseCode.RES_SUCCESS, accountId, sessionType, new MsglogQueryResult { MsglogCollection = page, Count = page.Length });
        }

        public static void DeleteSpecifiedMsglog(string sessionId, NIMSessionType sessionType, string msgId, OperateMsglogResultDelegate handler)
        {
            int removed;
            lock (Logs)
            {
                removed = Log.RemoveAll(m => m.ClientMsgID == msgId && m.TalkID == sessionId && m.SessionType == sessionType);
            }
            handler?.Invoke(removed > 0 ? ResponseCode.RES_SUCCESS : ResponseCode.RES_FAILED, msgId);
        }

        public static void SetMsglogSubStatus(string msgId, NIMMsgLogSubStatus status, OperateMsglogResultDelegate handler)
        {
            NIMIMMessage message;
            lock (Logs)
            {
                message = Log.FirstOrDefault(m => m.ClientMsgID == msgId);
                if (message != null) message.MsgLogSubStatus = status;
            }
            handler?.Invoke(message != null ? ResponseCode.RES_SUCCESS : ResponseCode.RES_FAILED, msgId);
        }
    }
}

namespace NIM.Session
{
    public class SessionInfo
    {
        public string Id { get; set; }
        public NIMSessionType SessionType { get; set; }
        public bool IsPinnedOnTop { get; set; }
    }

    public delegate void PinSessionResultDelegate(ResponseCode code, SessionInfo result, int totalUnreadCounts);

    public static class SessionAPI
    {
        private static readonly Dictionary<string, SessionInfo> Sessions = new Dictionary<string, SessionInfo>();

        public static void PinSessionOnTop(NIMSessionType sessionType, string sessionId, bool toTop, PinSessionResultDelegate handler)
        {
            SessionInfo info;
            lock (Sessions)
            {
                var key = (int)sessionType + ":" + sessionId;
                if (!Sessions.TryGetValue(key, out info)) Sessions[key] = info = new SessionInfo { Id = sessionId, SessionType = sessionType };
                info.IsPinnedOnTop = toTop;
            }
            // Nothing arrives from other accounts here, so no message is ever unread.
            handler?.Invoke(ResponseCode.RES_SUCCESS, info, 0);
        }

        /// <summary>The sessions of the account's message log, the one with the newest message first.</summary>
        public static void QueryAllRecentSession(Action<int, SessionInfo[]> handler)
        {
            var sessions = MessagelogAPI.All().OrderByDescending(m => m.TimeStamp)
                .Select(m => new SessionInfo { Id = m.TalkID, SessionType = m.SessionType })
                .GroupBy(i => (int)i.SessionType + ":" + i.Id).Select(g => g.First()).ToArray();
            lock (Sessions)
            {
                foreach (var info in sessions)
                {
                    if (Sessions.TryGetValue((int)info.SessionType + ":" + info.Id, out var kept)) info.IsPinnedOnTop = kept.IsPinnedOnTop;
                }
            }
            handler?.Invoke(0, sessions);
        }
    }
}

namespace NIM.Nos
{
    public delegate void DownloadResultDelegate(int rescode, string filePath, string callId, string resId);

    public delegate void DownloadProgressDelegate(long downloadedSize);

    public static class NosAPI
    {
        internal static readonly string StoreFolder = Path.Combine(Path.GetTempPath(), "NIM", "nos");
        private static readonly string DownloadFolder = Path.Combine(Path.GetTempPath(), "NIM", "download");

        /// <summary>Copies the message's uploaded file to the download folder and sets its LocalFilePath.</summary>
        public static void DownloadMedia(NIMIMMessage message, DownloadResultDelegate result, DownloadProgressDelegate progress, string jsonExtension = null)
        {
            var attachment = (message as NIMFileMessage)?.FileAttachment ?? (message as NIMImageMessage)?.ImageAttachment;
            if (attachment == null || !File.Exists(attachment.RemoteUrl))
            {
                result?.Invoke((int)ResponseCode.RES_FAILED, null, message.ClientMsgID, attachment?.RemoteUrl);
                return;
            }
            var local = Path.Combine(DownloadFolder, message.ClientMsgID + "_" + attachment.DisplayName);
            try
            {
                Directory.CreateDirectory(DownloadFolder);
                File.Copy(attachment.RemoteUrl, local, true);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                result?.Invoke((int)ResponseCode.RES_FAILED, null, message.ClientMsgID, attachment.RemoteUrl);
                return;
            }
            message.LocalFilePath = local;
            progress?.Invoke(attachment.Size);
            result?.Invoke((int)ResponseCode.RES_SUCCESS, local, message.ClientMsgID, attachment.RemoteUrl);
        }
    }
}

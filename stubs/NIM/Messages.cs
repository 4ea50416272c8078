// Stand-in for the NetEase IM SDK (NIM, not served here): the message classes, their attachments
// and the enums. The enums carry both generations of names the chat code uses; the two names of
// one state are one value.
using System;
using NIM.Messagelog;
using NIM.Session;

namespace NIM
{
    public enum ResponseCode
    {
        RES_SUCCESS = 200,
        RES_FAILED = 500
    }

    public enum NIMMessageType
    {
        EText,
        EImage,
        EAudio,
        EFile,
        ETips,
        ECustom
    }

    public class NIMIMMessage
    {
        public NIMIMMessage()
        {
            // Each message gets its own client-side id when it is made, before it is sent.
            ClientMsgID = Guid.NewGuid().ToString("N");
        }

        public NIMMessageType MessageType { get; protected set; }
        public string ClientMsgID { get; set; }
        /// <summary>The session the message belongs to: the other account, or the team.</summary>
        public string TalkID { get; set; }
        public NIMSessionType SessionType { get; set; }
        public string SenderID { get; set; }
        public string ReceiverID { get; set; }
        public string SenderNickname { get; set; }
        /// <summary>Milliseconds since 1970-01-01 UTC.</summary>
        public long TimeStamp { get; set; }
        public NIMMsgLogStatus MsgLogStatus { get; set; }
        public NIMMsgLogSubStatus MsgLogSubStatus { get; set; }
        public string LocalFilePath { get; set; }
        public string LocalExtension { get; set; }
        public string PushContent { get; set; }
    }

    public class NIMTextMessage : NIMIMMessage
    {
        public NIMTextMessage() { MessageType = NIMMessageType.EText; }
        public string TextContent { get; set; }
        public int ResendFlag { get; set; }
    }

    public class NIMImageMessage : NIMIMMessage
    {
        public NIMImageMessage() { MessageType = NIMMessageType.EImage; }
        public NIMMessageAttachment ImageAttachment { get; set; }
    }

    public class NIMFileMessage : NIMIMMessage
    {
        public NIMFileMessage() { MessageType = NIMMessageType.EFile; }
        public NIMMessageAttachment FileAttachment { get; set; }
    }

    public class NIMAudioMessage : NIMIMMessage
    {
        public NIMAudioMessage() { MessageType = NIMMessageType.EAudio; }
        public NIMAudioAttachment AudioAttachment { get; set; }
        public string ResourceId { get; set; }
    }

    public class NIMTipMessage : NIMIMMessage
    {
        public NIMTipMessage() { MessageType = NIMMessageType.ETips; }
        public string TextContent { get; set; }
    }

    public class NIMCustomMessage<T> : NIMIMMessage
    {
        public NIMCustomMessage() { MessageType = NIMMessageType.ECustom; }
        public T CustomContent { get; set; }
    }

    /// <summary>The uploaded copy of a message's file.</summary>
    public class NIMMessageAttachment
    {
        public long Size { get; set; }
        public string DisplayName { get; set; }
        public string RemoteUrl { get; set; }
    }

    public class NIMAudioAttachment : NIMMessageAttachment
    {
        /// <summary>Milliseconds.</summary>
        public long Duration { get; set; }
    }
}

namespace NIM.Messagelog
{
    public enum NIMMsgLogStatus
    {
        Sending,
        FailSend,
        Uploaded,
        Downloaded
    }

    public enum NIMMsgLogSubStatus
    {
        kNIMMsgLogSubStatusNone,
        EReadedAndAudioPlayed,
        kNIMMsgLogSubStatusPlayed = EReadedAndAudioPlayed
    }
}

namespace NIM.Session
{
    public enum NIMSessionType
    {
        kNIMSessionTypeP2P = 0,
        P2P = kNIMSessionTypeP2P,
        Team = 1
    }
}

namespace NIMAudio
{
    public enum NIMAudioType
    {
        kNIMAudioTypeAAC
    }
}

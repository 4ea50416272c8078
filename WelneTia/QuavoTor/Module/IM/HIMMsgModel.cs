/*
 * Wraps one NIM SDK message as a bindable view model for the chat view. The constructor derives
 * everything once from the wrapped message: the direction, from comparing the sender or receiver
 * with the logged-in user, then the avatar URL, the download flag, the sending status and the send
 * time. Status and DownloadStatus raise change notifications and also re-raise the computed
 * FileSize and SendReceiveTips texts, so bound labels refresh when either one changes. Deleting
 * goes through RemoveMessage, which hands the client message id to whatever OnRemoveMessage
 * delegate the owner attached.
 */
using GalaSoft.MvvmLight;
using System;
using NIM;
using NIM.Session;
using NIM.Messagelog;
using Newtonsoft.Json;
using QuavoTor.Common;
using QuavoTor.Common.Logging;
using QuavoTor.Global.Extension;
using QuavoTor.Module.IM.Msg;

namespace QuavoTor.Module.IM {
    public class HIMMsgModel : ObservableObject {
        /// <summary>
        /// 消息Id
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// 消息Id
        /// </summary>
        public string MsgId { get; set; }
        /// <summary>
        /// 消息方向
        /// </summary>
        public MsgDirection Direction { get; set; }
        /// <summary>
        /// 发送日期
        /// </summary>
        public DateTime SendDate { get; set; } = DateTime.Now;

        private NIMIMMessage _nimMsg;
        /// <summary>
        /// 消息数据
        /// </summary>
        public NIMIMMessage Data {
            get { 
                return this._nimMsg;
            }
        }

        public NIMMessageType NimType{
            get {
                return this._nimMsg.MessageType;
            }
        }

        private MsgStatus _status;
        /// <summary>
        /// 消息状态
        /// </summary>
        public MsgStatus Status {
            get { return this._status; }
            set {
                // Set notifies only for Status itself. The two extra notifications are needed
                // because SendReceiveTips and FileSize are computed from it and have no setters of
                // their own.
                base.Set(() => this.Status, ref this._status, value);
                RaisePropertyChanged("SendReceiveTips");
                RaisePropertyChanged("FileSize");
            }
        }

        private bool _isShowTime;
        /// <summary>
        /// 是否现实消息时间
        /// </summary>
        public bool IsShowTime {
            // A plain field with no change notification. The view reads it once, when it builds
            // its layout.
            get { return this._isShowTime; }
            set { this._isShowTime = value; }
        }
        private bool _downloadStatus;
        /// <summary>
        /// 下载状态
        /// </summary>
        public bool DownloadStatus {
            get { return this._downloadStatus; }
            set {
                base.Set(() => this.DownloadStatus, ref this._downloadStatus, value);
                RaisePropertyChanged("FileSize");
            }
        }
        /// <summary>
        /// 文件大小
        /// </summary>
        public string FileSize {
            // Formats the attachment size in 1024-based units with two decimals, wrapped in
            // parentheses. Non-file messages and missing attachments give an empty string. The
            // thresholds are strict: exactly 1024 bytes prints "(1024B)", 1536 bytes gives
            // "(1.50KB)", and exactly 1048576 bytes is not above the MB limit, so it prints
            // "(1024.00KB)".
            get {
                if (this._nimMsg is NIMFileMessage) {
                    var fileMsg = (NIMFileMessage)this._nimMsg;
                    if (fileMsg.FileAttachment != null) {
                        if (fileMsg.FileAttachment.Size > 1024 * 1024 * 1024) {
                            return string.Format($"{"("}{(fileMsg.FileAttachment.Size / (1024.0 * 1024 * 1024)).ToString("#0.00")}{"GB"}{")"}");
                        }
                        if (fileMsg.FileAttachment.Size > 1024 * 1024) {
                            return string.Format($"{"("}{(fileMsg.FileAttachment.Size / (1024.0 * 1024)).ToString("#0.00")}{"MB"}{")"}");
                        }
                        if (fileMsg.FileAttachment.Size <= 1024) {
                            return string.Format($"{"("}{fileMsg.FileAttachment.Size}{"B"}{")"}");
                        }
                        return string.Format($"{"("}{(fileMsg.FileAttachment.Size / 1024.0).ToString("#0.00")}{"KB"}{")"}");
                    }
                    else {
                        return "";
                    }
                }
                else {
                    return "";
                }
            }
        }
        /// <summary>
        /// 消息用户头像
        /// </summary>
        public string IconUrl { get; set; }
        /// <summary>
        /// 消息发送/接收 提示
        /// </summary>
        public string SendReceiveTips {
            // For sent messages, Success, Sending and Fail map to their labels and any other
            // status gives an empty string. Received messages ignore Status and show only whether
            // DownloadStatus is set.
            get {
                var result = "";
                if (this.Direction == MsgDirection.Send) {
                    switch (this.Status) {
                        case MsgStatus.Success: result = "已发送"; break;
                        case MsgStatus.Sending: result = "正在发送"; break;
                        case MsgStatus.Fail: result = "发送失败"; break;
                    }
                }
                else {
                    result = DownloadStatus ? "已下载" : "未下载";
                }
                return result;
            }
        }
        private bool _isAudioPlay = true;
        public bool IsAudioPlay {
            get { return this._isAudioPlay; }
            set { base.Set(() => this.IsAudioPlay, ref this._isAudioPlay, value); }
        }
        /// <summary>
        ///  Recv+时间： 显示时间格式对应： "MM月dd日 dddd, HH:mm "
        ///  Recv+日期：显示时间格式对应：  "MM月dd日 dddd"
        /// </summary>
        private string _showTimeType;
        public string ShowTimeType {
            get { return this._showTimeType; }
            set { this._showTimeType = value; }
        }
        public HIMMsgModel(NIMIMMessage nimMsg) {
            this._nimMsg = nimMsg;
            this.MsgId = this._nimMsg.ClientMsgID;
            this.Id = this._nimMsg.TalkID;
            // Outside team sessions, direction is judged by the receiver: a message addressed to
            // the current user is incoming. In team sessions it is judged by the sender instead,
            // so only messages the current user sent count as outgoing.
            if (_nimMsg.SessionType != NIMSessionType.Team) {
                this.Direction = _nimMsg.ReceiverID == HIMConfig.Username ? MsgDirection.Receive : MsgDirection.Send;
            }
            else {
                this.Direction = _nimMsg.SenderID == HIMConfig.Username ? MsgDirection.Send : MsgDirection.Receive;
            }
            // Outgoing messages show the logged-in user's own avatar. Incoming ones look up the
            // sender's contact, and if no contact is found IconUrl stays null.
            this.IconUrl = this.Direction == MsgDirection.Send ?
                HIMClient.Instance.UserContact?.IconUrl :
                HIMClient.Instance.GetFriendContact(nimMsg.SenderID, true, null)?.IconUrl;
            // A log status of Uploaded or Downloaded sets DownloadStatus to true. Every other
            // status leaves it false.
            this.DownloadStatus = nimMsg.MsgLogStatus == NIMMsgLogStatus.Uploaded || nimMsg.MsgLogStatus == NIMMsgLogStatus.Downloaded;
            this.IsAudioPlay = nimMsg.MsgLogSubStatus == NIMMsgLogSubStatus.EReadedAndAudioPlayed;
            // Only outgoing messages get a Status, and only for the Uploaded, Sending and FailSend
            // log states. Any other state leaves Status at its default value.
            if (this.Direction == MsgDirection.Send) {
                if (nimMsg.MsgLogStatus == NIMMsgLogStatus.Uploaded) {
                    this.Status = MsgStatus.Success;
                }
                else if (nimMsg.MsgLogStatus == NIMMsgLogStatus.Sending) {
                    this.Status = MsgStatus.Sending;
                }
                else if (nimMsg.MsgLogStatus == NIMMsgLogStatus.FailSend) {
                    this.Status = MsgStatus.Fail;
                }
            }
            // Replaces the DateTime.Now initializer with the message's own timestamp.
            this.SendDate = nimMsg.TimeStamp.GetDateTime();
        }
        public void RemoveMessage() {
            // An empty id is ignored, and the null-conditional call makes removal a no-op when no
            // handler is attached.
            if (!string.IsNullOrEmpty(this.MsgId)) {
                OnRemoveMessage?.Invoke(this.MsgId);
            }
        }
        public RemoveMessageCallBack OnRemoveMessage;
    }
}

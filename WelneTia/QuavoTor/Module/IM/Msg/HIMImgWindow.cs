/*
 * Steps through the pictures of the currently selected conversation in an image viewer window.
 * Both directions find the shown image's position in the conversation's message list by client
 * message id. From there they scan for the nearest other image message and pass its local file
 * path and id to SetSource. When there is no selected conversation, no current id, or no further
 * image, the window keeps its current picture.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using QuavoTor.View;

namespace QuavoTor.Module.IM.Msg {
    /// <summary>
    /// 消息图片窗口
    /// </summary>
    public class HIMImgWindow : BaseImgWindow {
        protected override void PrevImg() {
            if (HIMClient.Instance.CurrentSelectedConversation != null && !string.IsNullOrEmpty(_msgId)) {
                var msgList = HIMClient.Instance.CurrentSelectedConversation.ChatMsgList;

                if (msgList.Any(m => m.Data.ClientMsgID == _msgId)) {
                    var curMsg = msgList.FirstOrDefault(m => m.Data.ClientMsgID == _msgId);
                    var curIndex = msgList.IndexOf(curMsg);

                    // The scan starts at the current index and skips the current message by id. If
                    // the id occurs more than once, the first occurrence is the starting point.
                    for (int i = curIndex; i >= 0; i--) {
                        if (msgList[i].NimType == NIM.NIMMessageType.EImage && msgList[i].Data.ClientMsgID != _msgId) {
                            SetSource(msgList[i].Data.LocalFilePath, msgList[i].Data.ClientMsgID);
                            return;
                        }
                    }
                }
            }
        }
        protected override void NextImg() {
            if (HIMClient.Instance.CurrentSelectedConversation != null && !string.IsNullOrEmpty(_msgId)) {
                var msgList = HIMClient.Instance.CurrentSelectedConversation.ChatMsgList;

                if (msgList.Any(m => m.Data.ClientMsgID == _msgId)) {
                    var curMsg = msgList.FirstOrDefault(m => m.Data.ClientMsgID == _msgId);
                    var curIndex = msgList.IndexOf(curMsg);

                    for (int i = curIndex; i < msgList.Count; i++) {
                        if (msgList[i].NimType == NIM.NIMMessageType.EImage && msgList[i].Data.ClientMsgID != _msgId) {
                            SetSource(msgList[i].Data.LocalFilePath, msgList[i].Data.ClientMsgID);
                            return;
                        }
                    }
                }
            }
        }
    }
}

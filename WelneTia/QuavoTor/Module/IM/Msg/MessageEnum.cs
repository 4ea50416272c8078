using System;

namespace QuavoTor.Module.IM.Msg
{
    public enum CustomMessageType
    {
        Order = 1,
        Prod = 2,
        /// <summary>
        /// 优惠卷
        /// </summary>
        Coupon = 3
    }

    /// <summary>
    /// 代表菜单选项
    /// </summary>
    [Flags]
    public enum MenuType
    {
        None = 0,
        CopyMenu = 1,
        RelayMenu = 2,
        DeleteMenu = 4,
        SaveAsMenu = 8
    }

    /// <summary>
    /// 消息方向
    /// </summary>
    public enum MsgDirection
    {
        /// <summary>
        /// 发送
        /// </summary>
        Send = 0,
        /// <summary>
        /// 接收
        /// </summary>
        Receive = 1
    }

    public enum MsgStatus
    {
        /// <summary>
        /// 正在发送
        /// </summary>
        Sending = 0,
        /// <summary>
        ///  发送失败
        /// </summary>
        Fail = 1,
        /// <summary>
        /// 发送成功
        /// </summary>
        Success = 2
    }

    /// <summary>
    /// 消息类型
    /// </summary>
    public enum MsgType
    {
        TEXT = 0,
        IMAGE = 1,
        VIDEO = 2,
        /// <summary>
        /// Members after IMAGE and VIDEO are implicit (3 to 6), so order matters.
        /// </summary>
        LOCATION, //位置
        VOICE, //语音
        FILE, //文件
        COMMAND //wcm扩展
    }

    public delegate void RemoveMessageCallBack(string msgId);
}

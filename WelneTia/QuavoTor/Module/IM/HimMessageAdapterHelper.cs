using QuavoTor.Common.Utility;
using QuavoTor.Logic;
using QuavoTor.Logic.Manager;
using QuavoTor.Module.IM.Contact;

namespace QuavoTor.Module.IM
{
    /// <summary>
    /// 跳转到订单指定的产品的delegate
    /// </summary>
    /// <param name="orderId"></param>
    public delegate void JumpOrderProductEventHandler(string orderId);

    /// <summary>
    /// 跳转到待确认订单的delegate
    /// </summary>
    /// <param name="treeCode"></param>
    public delegate void JumpWaittingConfirmEventHandler(string treeCode);

    /// <summary>
    /// 发放优惠卷事件
    /// </summary>
    /// <param name="coupon"></param>
    public delegate void IssueCouponEventHandler(CouponRedPackageArgs coupon);

    /// <summary>
    /// 跳转到门店专注的delegate
    /// </summary>
    /// <param name="storeId"></param>
    public delegate void JumpStoreFocusEventHandler(string storeId);

    /// <summary>
    /// 领取优惠卷事件
    /// </summary>
    /// <param name="orderData"></param>
    public delegate void PickCouponEventHandler(CouponData orderData);

    /// <summary>
    /// 通知MainWindow推送消息提示
    /// </summary>
    public delegate void PushMessageTipHandler();

    /// <summary>
    /// 停止虚实icon闪烁
    /// </summary>
    public delegate void StopNotifyIconFlashEventHandler();

    /// <summary>
    /// 通知同步未读消息数量的delegate
    /// </summary>
    public delegate void SyncUnreadMsgInfoEventHandler();

    /// <summary>
    /// The flag chooses whether the message list is hidden when a team is dismissed.
    /// </summary>
    public delegate void DismissTeamContactEventHandler(bool isHideMsgList);

    public delegate void CreateOrSelectedSessionEventHandler(BaseContact contact, object messageData);

    public delegate void NotifyMyStarUpdateHandler();

    /// <summary>
    ///  消息适配器事件
    /// </summary>
    public static class HimMsgAdapter
    {
        /// <summary>
        /// 跳转到订单指定的产品的delegate
        /// </summary>
        public static JumpOrderProductEventHandler JumpOrderProductEvent;

        /// <summary>
        /// 跳转到待确认订单的delegate
        /// </summary>
        public static JumpWaittingConfirmEventHandler JumpWaittingConfirmEvent;

        /// <summary>
        /// 跳转到门店专注的delegate
        /// </summary>
        public static JumpStoreFocusEventHandler JumpStoreFocusEvent;

        /// <summary>
        /// 发放优惠卷事件
        /// </summary>
        public static IssueCouponEventHandler IssueCouponEvent;

        /// <summary>
        /// 领取优惠卷事件
        /// </summary>
        public static PickCouponEventHandler PickCouponEvent;

        /// <summary>
        /// 通知MainWindow推送消息提示
        /// </summary>
        public static PushMessageTipHandler PushMessageTipEvent;

        /// <summary>
        /// 通知同步未读消息数量的delegate
        /// </summary>
        public static SyncUnreadMsgInfoEventHandler SyncUnreadMsgInfoEvent;

        /// <summary>
        /// 停止虚实icon闪烁
        /// </summary>
        public static StopNotifyIconFlashEventHandler StopNotifyIconFlashEvent;

        public static DismissTeamContactEventHandler DismissTeamContactEvent;

        public static CreateOrSelectedSessionEventHandler CreateOrSelectedSessionEvent;

        public static NotifyMyStarUpdateHandler NotifyMyStarUpdateEvent;
    }
}

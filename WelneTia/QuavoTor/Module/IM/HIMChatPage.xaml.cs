/*
 * Chat page. Construction binds the shared conversation list and routes coupon red-packet events
 * to this page's handlers. Init logs in if needed, opens or creates the conversation for the
 * delivered contact and can attach an order. Selecting in the list switches the chat pane, and the
 * coupon dialogs open through HIMClient's dialog service.
 */
using QuavoTor.Common.Utility;
using QuavoTor.Model.Bindable;
using QuavoTor.Module.IM.Conversation;
using QuavoTor.Service.Diaglog;
using QuavoTor.View;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;

namespace QuavoTor.Module.IM
{
    /// <summary>
    /// 惠聊页：左边会话列表，右边聊天；红包的发放与领取记录也从这里弹出
    /// </summary>
    public partial class HIMChatPage : BasePopPage
    {
        public HIMChatPage()
        {
            InitializeComponent();
            ConversationListCtrl.SetSource(HIMClient.Instance.ConversationList);
            // These are assignments, not additions, so the most recently constructed page is the
            // one that receives coupon events.
            HimMsgAdapter.IssueCouponEvent = ShowIssueCoupon;
            HimMsgAdapter.PickCouponEvent = ShowPickCoupon;
        }

        /// <summary>
        /// HIMContact 为要聊天的联系人，Info 为订单时把订单发给他
        /// </summary>
        public override void Init(DeliverModel deliver)
        {
            base.Init(deliver);
            // 关闭时由对话框服务的 IsOpenChangedEvent 置回
            HIMClient.Instance.ChatPageIsOpen = true;
            // ChatPageIsOpen was set before this check, so it stays true even when login is not
            // confirmed and the method returns early.
            if (!HIMClient.Instance.CheckLoginStatusAndLogin())
            {
                return;
            }
            // If deliver isn't a DeliverHIMModel the contact is null, GetOrCreateConversation
            // returns null and no conversation is opened.
            var conversation = HIMClient.Instance.GetOrCreateConversation((deliver as DeliverHIMModel)?.HIMContact);
            if (conversation != null)
            {
                ConversationListCtrl.SetSelected(conversation);
                var order = deliver.Info as OrderData;
                // Only an OrderData in Info is sent as an order; any other Info sends nothing
                // extra.
                ConversationCtrl.SetSource(conversation, order == null ? null : new CustomOrder { Type = "1", Data = order });
            }
        }

        private void ConversationListCtrl_SelectedConversation(BaseConversation conversation)
        {
            ConversationCtrl.SetSource(conversation, null);
        }

        private void ShowIssueCoupon(CouponRedPackageArgs args)
        {
            HIMClient.Instance.DialogService.ShowPopPage("HIMIssueCouponPage", DialogType.OkCancle, new DeliverModel { Info = args }, true, "发放", "取消", false);
        }

        /// <summary>
        /// 查红包的领取记录后打开
        /// </summary>
        private void ShowPickCoupon(CouponData coupon)
        {
            // The callback moves to the UI thread before either dialog or the message is shown.
            CouponManager.GetCollectCouponsDetail(coupon.RedPackageId, (isSucc, msg, record) => CommonHelper.InvokeOnUI(() =>
            {
                if (isSucc)
                {
                    HIMClient.Instance.DialogService.ShowPopPage("HIMPickCouponPage", DialogType.None, new DeliverModel { Info = record }, true, "确定", "取消", false);
                }
                else
                {
                    HIMClient.Instance.DialogService.ShowMessage(msg, "提示");
                }
            }));
        }
    }
}

using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Resources;
using NIM;
using NIM.Session;
using QuavoTor;
using QuavoTor.Module.IM;
using QuavoTor.Module.IM.Contact;
using QuavoTor.Module.IM.Conversation;
using QuavoTor.Module.IM.Msg;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using WelneTia.Model.Contract;
using Xunit;

namespace WelneTia.Tests
{
    /// <summary>
    /// 惠聊：HIMClient 与会话，对着 NIM 的替身
    /// </summary>
    public class ChatTests : IDisposable
    {
        private static HIMClient Client => HIMClient.Instance;

        public ChatTests()
        {
            // Chat must be enabled before login; the last test shows that with it off,
            // CheckLoginStatusAndLogin returns false.
            Config.IsEnableHim = true;
            HIMConfig.Username = "dealer" + Guid.NewGuid().ToString("N");
            HIMConfig.Password = "pwd";
            Client.Login();
        }

        public void Dispose()
        {
            Client.Logout();
        }

        /// <summary>
        /// The conversation must be in the list after the new login, or Single throws.
        /// </summary>
        private static BaseConversation Reopen(string id)
        {
            // 重新登录后从会话列表取回会话，历史只能来自替身的消息记录
            Client.Logout();
            Client.Login();
            var conversation = Client.ConversationList.Single(c => c.Id == id);
            conversation.LoadHistoryMsg();
            return conversation;
        }

        [Fact]
        public void SentTextAndImageComeBackAsHistoryAfterLoggingInAgain()
        {
            var image = Path.GetTempFileName();
            File.WriteAllBytes(image, new byte[] { 1, 2, 3 });
            var conversation = Client.GetOrCreateConversation(new P2pContact("store1"));
            conversation.SendTextMessage("你好");
            conversation.SendFileMessage(image, true);
            // Statuses are checked right after sending, so the sends have completed by the time
            // the calls return.
            Assert.All(conversation.ChatMsgList, m => Assert.Equal(MsgStatus.Success, m.Status));

            var history = Reopen("store1").ChatMsgList;

            Assert.Equal(new[] { NIMMessageType.EText, NIMMessageType.EImage }, history.Select(m => m.NimType).ToArray());
            Assert.Equal("你好", ((NIMTextMessage)history[0].Data).TextContent);
            Assert.All(history, m => Assert.Equal(MsgDirection.Send, m.Direction));
            // Sending to store1 is enough to make it a friend contact.
            Assert.Contains(Client.AllFriendContacts, f => f.Id == "store1");
        }

        // 预览窗口打开还没缓存的图片：下载完后回调拿到本地路径
        [Fact]
        public void ImageNotYetCachedIsHandedOverOnceDownloaded()
        {
            using (var standIn = new DataStandIn())
            {
                // A random file name under api/img ensures the image is not cached yet. The
                // callback gets a relative Uri under ImageCache with a backslash separator.
                var local = DataStandIn.Wait<Uri>(done => QuavoTor.Common.Utility.ImageLoader.Current.Load(standIn.Url + "api/img/" + Guid.NewGuid().ToString("N") + ".png", "ImageCache", done));
                Assert.StartsWith("ImageCache\\", local.OriginalString);
                File.Delete(local.OriginalString);
            }
        }

        [Fact]
        public void OrderCardIsSentAsCustomMessage()
        {
            var conversation = Client.GetOrCreateConversation(new P2pContact("store2"));
            // Data = { ... } fills the Data object CustomOrder already holds rather than replacing
            // it, so Data must be non-null from construction.
            conversation.SendCustomMessage(new CustomOrder { Type = "1", Data = { OrderId = "NO1", GoodsCount = "3" } });

            // History hands the custom message back with its content as a CustomOrder again.
            var sent = Reopen("store2").ChatMsgList.Single().Data as NIMCustomMessage<object>;

            Assert.Equal("NO1", ((CustomOrder)sent.CustomContent).Data.OrderId);
        }

        [Fact]
        public void TeamIsCreatedWithItsMembersAndMoreCanBeAdded()
        {
            Client.CreateTeam(new[] { "store1", "sr1" }, "华东群");
            // The new team's conversation is expected first in the list.
            var team = (TeamContact)Client.ConversationList.First().Contact;
            Assert.Equal("华东群", team.NickName);
            Assert.Equal(NIMSessionType.Team, Client.ConversationList.First().SessionType);

            Client.AddToTeam(new[] { "store3" }, team.Id);

            // Members list the creator first with the role name "群主", then the given members in
            // order, then the one added later.
            Assert.Equal(new[] { HIMConfig.Username, "store1", "sr1", "store3" }, team.MemberList.Select(m => m.ContactInfo.Id));
            Assert.Equal("群主", team.MemberList[0].TeamRoleName);
        }

        [Fact]
        public void TeamPageListsStoresTalkedWithSinceLoginAndMakesATeamOfThePick()
        {
            Client.GetOrCreateConversation(new P2pContact("store7")).SendTextMessage("你好");

            // 建群页打开时重读好友
            Client.LoadAllFriendList();
            Client.CreateTeam(Client.AllFriendContacts.Select(f => f.Id).ToArray(), "门店群");

            // Only store7 was talked with since this login, so the friend list gives one member
            // besides the creator.
            Assert.Equal(new[] { HIMConfig.Username, "store7" }, ((TeamContact)Client.ConversationList.First().Contact).MemberList.Select(m => m.ContactInfo.Id));
        }

        [Fact]
        public void CouponRedPacketIsSentAndWhoPickedItIsRead()
        {
            using (new DataStandIn(
                ("1101", "[{\"couponList\":[{\"couponId\":\"c1\",\"title\":\"满100减10\",\"memo\":\"开业\",\"couponType\":\"1\",\"discount\":\"10\",\"poiName\":\"门店乙\"}]}]"),
                ("1103", "[{\"redPackageId\":\"rp1\"}]"),
                ("1105", "[{\"redPackCouponInfo\":{\"amount\":\"2\",\"receivedAmount\":\"1\"},\"redPackRecevieds\":[{\"name\":\"门店甲\"}]}]")))
            {
                // The coupon is read, a red packet of 2 is created from its id, and a CustomCoupon
                // of type "3" carries the memo and packet id through chat. The id read back after
                // Reopen is the one used to query who picked it.
                var coupon = new ShowCouponModel(DataStandIn.Wait<R1101QueryCouponsDetail>(done => CouponManager.GetCouponsAndDetail((ok, msg, data) => done(data))).couponList.Single());
                var created = DataStandIn.Wait<R1103CreateRedPackage>(done => CouponManager.CreateCouponRedPackage(coupon.CouponId, 2, "2024-01-01", "2024-01-02", "0", (ok, msg, data) => done(data)));
                Client.GetOrCreateConversation(new P2pContact("store6")).SendCustomMessage(new CustomCoupon { Type = "3", Data = { Memo = coupon.Memo, RedPackageId = created.redPackageId } });

                var sent = (CustomCoupon)((NIMCustomMessage<object>)Reopen("store6").ChatMsgList.Single().Data).CustomContent;
                var picked = DataStandIn.Wait<R1105GetCouponPickRecord>(done => CouponManager.GetCollectCouponsDetail(sent.Data.RedPackageId, (ok, msg, data) => done(data)));

                // For couponType "1" with discount "10", the model shows "10" and "元".
                Assert.Equal(new[] { "10", "元", "门店乙" }, new[] { coupon.VisbleCouponType, coupon.VisblePrice, coupon.PoiName });
                Assert.Equal(new[] { "开业", "rp1" }, new[] { sent.Data.Memo, sent.Data.RedPackageId });
                Assert.Equal("门店甲", picked.redPackRecevieds.Single().name);
            }
        }

        [Fact]
        public void HistoryIsReadTwentyAtATimeOldestFirst()
        {
            var conversation = Client.GetOrCreateConversation(new P2pContact("store4"));
            for (int i = 0; i < 25; i++) conversation.SendTextMessage(i.ToString());
            // 发送时间精确到毫秒，相同则先后不定；这里按序拉开
            var log = conversation.ChatMsgList.Select(m => m.Data).ToList();
            // Timestamps become 1,000,000 + i*1000 ms, one second apart, and the assertions rely
            // on history ordering by these changed values. Adding 300,000 to the last puts it
            // 301,000 ms after message 23, past the five-minute gap.
            for (int i = 0; i < log.Count; i++) log[i].TimeStamp = 1000000 + i * 1000;
            // 与上一条隔了五分钟以上才显示时间
            log[24].TimeStamp += 300000;

            conversation.LoadHistoryMsg();
            // Loading gives the newest 20, messages 5 to 24, oldest first. Time shows on the first
            // of them and on message 24 at index 19. Five older ones remain, so "load more" is
            // offered.
            Assert.Equal(Enumerable.Range(5, 20).Select(i => i.ToString()), conversation.ChatMsgList.Select(m => ((NIMTextMessage)m.Data).TextContent));
            Assert.Equal(new[] { 0, 19 }, Enumerable.Range(0, 20).Where(i => conversation.ChatMsgList[i].IsShowTime));
            Assert.True(conversation.IsShowLoadMore);

            conversation.LoadMoreMsgCmd.Execute(null);
            // Loading more brings all 25. Nothing is left after that, so "load more" is hidden and
            // the no-more state is shown.
            Assert.Equal(Enumerable.Range(0, 25).Select(i => i.ToString()), conversation.ChatMsgList.Select(m => ((NIMTextMessage)m.Data).TextContent));
            Assert.False(conversation.IsShowLoadMore);
            Assert.True(conversation.IsShowUnLoadMore);
        }

        [Fact]
        public void ShippedEmoticonsAreReadForEveryPackWithTheirImagesBuiltIn()
        {
            Client.Init();

            Assert.Equal(new[] { "emoji", "ajmd", "lt", "xxy" }, Client.AllEmoticons.Select(e => e.Type.ToString()).Distinct());
            using (var reader = new ResourceReader(typeof(HIMClient).Assembly.GetManifestResourceStream("WelneTia.g.resources")))
            {
                // Both the resource keys and the emoticon files are lowercased, so the match
                // ignores case.
                var images = reader.Cast<DictionaryEntry>().Select(e => ("/WelneTia;component/" + e.Key).ToLowerInvariant()).ToList();
                Assert.All(Client.AllEmoticons, e => Assert.Contains(e.File.ToLowerInvariant(), images));
            }
        }

        [Fact]
        public void AMissingFileFailsToSendIsDeletedAndChatOffKeepsLoginOut()
        {
            var conversation = Client.GetOrCreateConversation(new P2pContact("store5"));
            // The file does not exist, so sending ends in Fail, and RemoveMessage takes it out of
            // the list.
            conversation.SendFileMessage(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt"));
            Assert.Equal(MsgStatus.Fail, conversation.ChatMsgList.Single().Status);
            conversation.ChatMsgList.Single().RemoveMessage();
            Assert.Empty(conversation.ChatMsgList);

            Client.Logout();
            Config.IsEnableHim = false;
            // With chat disabled, the check neither logs in nor returns true. Once re-enabled it
            // logs in again, leaving a session for Dispose to end.
            Assert.False(Client.CheckLoginStatusAndLogin());
            Config.IsEnableHim = true;
            Assert.True(Client.CheckLoginStatusAndLogin());
        }
    }
}

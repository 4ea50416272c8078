/*
 * Runs the coupon, seckill and promotion calls of CouponManager and PromotionManager against a
 * backend process that each test starts with its own data folder and disposes at the end. Most
 * tests save something, read it back through a list or detail call, and then act on what came
 * back. The ids and names the later calls use are the ones the earlier calls returned. Wait turns
 * each manager's callback into one value, either the ok flag or the result, and fails the test if
 * the callback never comes. The tests that only check form validation need no backend.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Contract;
using QuavoTor.Service.Pagination;
using WelneTia.Logic.ApiClient;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using WelneTia.Model.Contract;
using Xunit;
using static WelneTia.Tests.DataStandIn;

namespace WelneTia.Tests
{
    /// <summary>
    /// 优惠券、秒杀与促销：各页面的视图模型最终调用的 Manager 方法，对着替身后端
    /// </summary>
    public class CouponTests
    {
        // G1：优惠券模板列表（查询）、置为无效、撤回
        [Fact]
        public void SavedTemplatesAreListedThenInvalidatedAndRecalled()
        {
            using (new DataStandIn())
            {
                foreach (var name in new[] { "满100减10", "满200减30" })
                {
                    // Both templates must be saved before the list is read, because the assertion
                    // below expects exactly these two names in this order.
                    Assert.True(Wait<bool>(done => CouponManager.CreateCoupon(new BradanexCouponTemplate { exolian = name, status = 1 }, (ok, msg, r) => done(ok))));
                }

                // The list comes from a fresh data folder, so it holds only the two templates
                // saved above.
                var list = Wait<R_List<R9908getTemplateList>>(done => CouponManager.GetCoupons(FirstPage, new ShowCouponFilterModel(), (ok, msg, r) => done(r)));

                Assert.Equal(new[] { "满100减10", "满200减30" }, list.data.Select(t => t.exolian));
                // 列表行：状态 1 为有效，只有有效的模板可以发放、撤回、置为无效
                Assert.All(list.data.Select((t, i) => new ShowCouponRefactorModel(t, i + 1)), row => Assert.True(row.CouponStatus.Value == "有效" && row.IsOperationVisble));
                // The same ids are first invalidated and then recalled, and each call is only
                // checked for its ok flag.
                var ids = list.data.Select(t => t.id).ToList();
                Assert.True(Wait<bool>(done => CouponManager.InvalidateCoupon(ids, (ok, msg, r) => done(ok))));
                Assert.True(Wait<bool>(done => CouponManager.RecallCoupon(ids, (ok, msg, r) => done(ok))));
            }
        }

        /// <summary>
        /// Builds a one-step full-reduction form, and the name comes from the two amounts: 100 and
        /// 10 give "满100减10". FillDetail runs last, after the step's amounts are set.
        /// </summary>
        private static ShowCouponRefactorModel NewFullReduction(double reducedAmt, double discountedAmt)
        {
            var coupon = new ShowCouponRefactorModel("1")
            {
                TemplateName = "满" + reducedAmt + "减" + discountedAmt,
                Title = "门店专享",
                ValidityDateEnd = DateTime.Today.AddMonths(1),
                IsOrderDiscount = true,
                IsUseRangeUnlimit = true,
                IsSuperpositionUse = false
            };
            // Single throws unless the new model starts with exactly one ladder step.
            coupon.CouponLadderList.Single().ReducedAmt = reducedAmt;
            coupon.CouponLadderList.Single().DiscountedAmt = discountedAmt;
            coupon.FillDetail();
            return coupon;
        }

        // G2：新建满减券保存后按模板读回（查看、复用都从它开始）
        [Fact]
        public void NewFullReductionCouponIsSavedAndReadBack()
        {
            using (new DataStandIn())
            {
                // GetCouponTemplateData returns null when the form is refused (see the test
                // below), so this only works with amounts that pass, such as 100 over 10.
                var template = NewFullReduction(100, 10).GetCouponTemplateData();
                Assert.True(Wait<bool>(done => CouponManager.CreateCoupon(template, (ok, msg, r) => done(ok))));

                // This relies on the first template saved in an empty data folder being read back
                // under id "1".
                var saved = Wait<List<BradanexCouponTemplate>>(done => CouponManager.GetCouponsInfo(new List<string> { "1" }, (ok, msg, r) => done(r))).Single();
                var view = new ShowCouponRefactorModel(saved, 1);

                Assert.Equal("满100减10", view.TemplateName);
                Assert.Equal("满减", view.CouponType.Value);
                Assert.True(view.IsFullReductionAmount);
                // Both ladder amounts must come back as saved, so the lowest spend and the
                // discount survive the round trip.
                Assert.Equal(new double?[] { 100, 10 }, new[] { view.CouponLadderList.Single().ReducedAmt, view.CouponLadderList.Single().DiscountedAmt });
                Assert.Contains("满100元，减10元", view.Detail);
            }
        }

        // 满减的最低消费不大于优惠金额、没有选叠加规则：不生成模板，给出原因
        [Fact]
        public void CouponTemplateIsRefusedWithTheReason()
        {
            // The lowest spend of 10 is not greater than the discount of 10, so no template is
            // built.
            var coupon = NewFullReduction(10, 10);
            Assert.Null(coupon.GetCouponTemplateData());
            Assert.Equal("消费最低金额需大于优惠金额", coupon.ErrorMsg);

            coupon = NewFullReduction(100, 10);
            // The amounts here pass, so the only thing refused is the missing stacking choice, and
            // ErrorMsg changes to match.
            coupon.IsSuperpositionUse = null;
            Assert.Null(coupon.GetCouponTemplateData());
            Assert.Equal("请选择可叠加使用规则", coupon.ErrorMsg);
        }

        // G3：发给业代（先查业代的可领取张数）；G5：发放记录与撤回一次发放
        [Fact]
        public void CouponsAreIssuedToSrsAndTheIssuedListPagesAndRecalls()
        {
            // Two issued-coupon records are seeded under "976", and the second has no mobile.
            using (new DataStandIn(("976", "[{\"couponTitle\":\"满100减10\",\"giftCode\":\"G1\",\"mobile\":\"13800000001\"},{\"couponTitle\":\"满200减30\",\"giftCode\":\"G2\"}]")))
            {
                // The salesperson query runs with "张" and null and is only checked for its ok
                // flag.
                Assert.True(Wait<bool>(done => CouponManager.QuerySrListForCoupon("张", null, (ok, msg, r) => done(ok))));
                var issue = new ShowIssuingCouponFilterModel
                {
                    CouponIds = new List<string> { "1" },
                    StartDate = DateTime.Today,
                    EndDate = DateTime.Today.AddDays(7),
                    CustomerIds = new List<string> { "sr1" },
                    Phones = new List<string> { "13800000001" },
                    SendRole = 2,
                    IssueNum = "2"
                };
                // The issue call's reply is only checked for ok, and it does not change the seeded
                // issued list read next.
                Assert.True(Wait<bool>(done => CouponManager.IssuingCoupon(issue, (ok, msg, r) => done(ok))));

                // Page 2 with one row per page selects the second seeded record. totalCount still
                // counts both, so it is 2.
                var page = new PaginationParam { PageNumber = 2, PageCount = 1 };
                var issued = Wait<R976QueryIssuingCoupon>(done => CouponManager.QueryIssuingCoupon(new ShowCouponFilterModel { IssueType = 1 }, page, (ok, msg, r) => done(r)));

                Assert.Equal(2, issued.totalCount);
                Assert.Equal("G2", issued.list.Single().giftCode);
                // The recall takes the giftCode of the row read back, "G2".
                Assert.True(Wait<bool>(done => CouponManager.RecallCouponBySendId(new List<string> { "G2" }, (ok, msg, r) => done(ok))));
            }
        }

        // G6：领券中心（库存券）开启后读回，再停止；新店自动发券开启
        [Fact]
        public void RepertoryCouponIsReadBackAsSavedAndStopped()
        {
            using (new DataStandIn())
            {
                // GetSenderModel turns the form into what is sent and throws when the start date
                // is before today. A start date of tomorrow passes.
                var repertory = new ShowRepertoryCouponModel
                {
                    ReceiveStartDate = DateTime.Today.AddDays(1),
                    ReceiveEndDate = DateTime.Today.AddDays(10),
                    ValidDays = "30",
                    AvailableCount = "100",
                    StoreLimitCount = "2"
                }.GetSenderModel();
                // The coupon id is set on the converted model, after the form check, because the
                // save and the later read both key on "7".
                repertory.CouponId = "7";
                Assert.True(Wait<bool>(done => CouponManager.SaveRepertoryCoupon(repertory, (ok, msg, r) => done(ok))));

                var saved = Wait<R227003GetRepertoryCoupon>(done => CouponManager.GetRepertoryCoupon("7", (ok, msg, r) => done(r)));

                Assert.Equal("100", saved.CouponTotalNum);
                Assert.Equal("2", saved.StoreReceiveNum);
                Assert.Equal("30", saved.CouponValidDays);
                // The read back carries the count fields as strings, and its start date is null
                // here even though a receive start date was set.
                Assert.Null(saved.CouponStartDate);
                Assert.True(Wait<bool>(done => CouponManager.StopRepertoryCoupon("7", (ok, msg, r) => done(ok))));
                var autoGrant = new ShowAutoGrantCouponModel { ValidDays = "30", TotalCount = "100" };
                // "30" is an integer, so CheckValue passes and the auto-grant call can go out.
                Assert.True(autoGrant.CheckValue());
                Assert.True(Wait<bool>(done => CouponManager.AutoGrantCouponForNewStore(OpType.add, null, "7", autoGrant, (ok, msg, r) => done(ok))));
            }
        }

        // 领券开始日期早于今天、自动发券的有效天数不是整数：都不发送
        [Fact]
        public void RepertoryAndAutoGrantFormsRefuseBadInput()
        {
            var repertory = new ShowRepertoryCouponModel { ReceiveStartDate = DateTime.Today.AddDays(-1), AvailableCount = "1", StoreLimitCount = "1", ValidDays = "1" };
            // A start date of yesterday makes GetSenderModel throw a plain Exception, whose
            // message is the reason shown.
            Assert.Equal("优惠券领取开始时间只能为今天之后", Assert.Throws<Exception>(() => repertory.GetSenderModel()).Message);

            var autoGrant = new ShowAutoGrantCouponModel { ValidDays = "三十" };
            // "三十" does not parse as an integer, so CheckValue returns false and records the
            // reason in ErrorMsg.
            Assert.False(autoGrant.CheckValue());
            Assert.Equal("有效天数只能为整数", autoGrant.ErrorMsg);
        }

        // G7：秒杀活动保存后出现在列表里，再结束
        [Fact]
        public void SavedSeckillActivityIsListedAndClosed()
        {
            using (new DataStandIn())
            {
                var activity = new ShowSeckillActivityModel
                {
                    ActivityName = "周末秒杀",
                    ActivityStartTime = DateTime.Today.AddDays(1),
                    ActivityEndTime = DateTime.Today.AddDays(2),
                    SelectedChannel = new Channel { pricetypeId = "p1", pricetypeName = "普通" },
                    ProdList = new ObservableCollection<ShowProdModel> { new ShowProdModel(new Prod931 { prodId = "100", prodNameZh = "可乐" }) { SeckillPrice = "2.5" } }
                };
                Assert.True(Wait<bool>(done => CouponManager.SaveOrEditSeckillActivity(activity, (ok, msg, r) => done(ok))));

                // All filters are null and the first page is requested, so the one saved activity
                // is the only row.
                var list = Wait<R_List<R227016SeckillActivityList>>(done => CouponManager.GetSeckillActivityList(null, null, null, null, null, FirstPage, (ok, msg, r) => done(r)));

                var row = list.data.Single();
                Assert.Equal("周末秒杀", row.ActivityName);
                // The row's ChannelType holds the selected channel's name, not its id.
                Assert.Equal("普通", row.ChannelType);
                // The close call takes the id as a string, so the numeric Id is converted.
                Assert.True(Wait<bool>(done => CouponManager.CloseSeckillActivity(row.Id.ToString(), (ok, msg, r) => done(ok))));
            }
        }

        // G8：活动保存后出现在列表里，开启、移入回收站
        [Fact]
        public void SavedPromotionActivityIsListedOpenedAndTrashed()
        {
            using (new DataStandIn())
            {
                var prod = new ShowProdModel(new Prod931 { prodId = "100" });
                // The product is submitted with one selected child row that holds the price, stock
                // and limit.
                prod.SelectedProdChildList.Add(new ShowSelectSeckillProdChildModel { ProdId = "100", SeckillPrice = "2.5", InventoryCount = "50", MaxLimit = "5" });
                var activity = new ShowSeckillActivityModel
                {
                    ActivityName = "开学季",
                    ActivityStartTime = DateTime.Today.AddDays(1),
                    ActivityEndTime = DateTime.Today.AddDays(2),
                    SelectedChannel = new Channel { pricetypeId = "p1" },
                    ProdList = new ObservableCollection<ShowProdModel> { prod }
                };
                Assert.True(Wait<bool>(done => CouponManager.SubmitSecKillActivity(activity, (ok, msg, r) => done(ok))));

                // This list is read with "1" as its third argument and finds the activity
                // submitted through SubmitSecKillActivity.
                var list = Wait<R_List<R229009PromotionActivityList>>(done => CouponManager.GetPromotionActivityList(null, null, "1", null, null, null, FirstPage, (ok, msg, r) => done(r)));
                var row = list.data.Single();

                Assert.Equal("开学季", row.activityName);
                // The pricetype comes back as the channel id "p1".
                Assert.Equal("p1", row.pricetype);
                Assert.True(Wait<bool>(done => CouponManager.ModifyActivityStatus(row.activityId, "1", (ok, msg, r) => done(ok))));
                Assert.True(Wait<bool>(done => CouponManager.ModifyActivityRecycleStatus(row.activityId, "0", (ok, msg, r) => done(ok))));
            }
        }

        // G9：品牌促销列表与修改
        [Fact]
        public void BrandPromotionsAreListedAndModified()
        {
            // One brand record is seeded under "971", and the name search "可口" returns it.
            using (new DataStandIn(("971", "[{\"brandCode\":\"B01\",\"brandName\":\"可口可乐\",\"sort\":1}]")))
            {
                // PromotionManager's callbacks pass (ok, result, msg), while CouponManager's pass
                // (ok, msg, result), so the lambdas pick different positions.
                var brands = Wait<R971PromotionList>(done => PromotionManager.GetPromotinList("可口", (ok, r, msg) => done(r)));
                Assert.Equal("B01", brands.list.Single().brandCode);

                Assert.True(Wait<bool>(done => PromotionManager.GetModifyPromotionInfo("B01", (ok, r, msg) => done(ok))));
                // The modify call is only checked for its ok flag.
                Assert.True(Wait<bool>(done => PromotionManager.ModifyPromotionList(null, "满10箱送1箱", "满5箱送1箱", "B01", 3, (ok, r, msg) => done(ok))));
            }
        }
    }
}

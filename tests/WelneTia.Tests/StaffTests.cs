/*
 * Drives the EmployeeManager and SfaSrManager calls behind the staff, sales rep, store-binding,
 * visit-plan, visit-task and visit-record screens. Each test seeds a DataStandIn backend with
 * canned JSON under a key for one scope. Wait passes each call a done callback and returns the
 * value it receives. Each test then checks what the manager parsed. Some tests need no backend and
 * check only the input rules on ShowSrCopyVisitPlanModel and ShowVisitTaskModel.
 */
using System;
using System.Collections.Generic;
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
    /// 人员、业代与拜访：各页面的视图模型最终调用的 Manager 方法，对着替身后端；及这些页面依靠的模型规则
    /// </summary>
    public class StaffTests
    {
        // H1：人员列表，保存修改，重置密码；H2：新增人员
        [Fact]
        public void EmployeesAreListedChangedAddedAndTheirPasswordReset()
        {
            // Two employees are seeded in a set order, so the list assertion below also checks
            // that the order is kept.
            using (new DataStandIn(("961", "[{\"custEmpId\":7,\"nickName\":\"张三\",\"mobile\":\"13800000001\",\"custTitle\":\"业务员\",\"custStatus\":\"1\"},"
                + "{\"custEmpId\":8,\"nickName\":\"李四\",\"mobile\":\"13800000002\",\"custTitle\":\"库管\",\"custStatus\":\"0\"}]")))
            {
                // With all four filters null, both seeded rows must come back. Any failure fails
                // the test through Assert.Fail.
                var list = Wait<R961QueryEmployeeList>(done => EmployeeManager.QueryEmployeeList(null, null, null, null, done, Assert.Fail));
                Assert.Equal(new[] { "张三", "李四" }, list.list.Select(e => e.nickName));

                var first = list.list[0];
                // 重置密码带上登录的经销商
                BaseManager.CustomerId = "10001";
                // The id comes from the listed record, so an edit only works on a row that was
                // fetched first.
                Assert.NotNull(Wait<R964UpdataEmployee>(done => EmployeeManager.SubmitEmployeeChanges(first.custEmpId.Value, "张三丰", first.mobile, first.custTitle, "0", "1", "0", done, Assert.Fail)));
                Assert.NotNull(Wait<R965ResetEmployeePwd>(done => EmployeeManager.ResetEmployeePwd(first.custEmpId.Value, done, Assert.Fail)));
                Assert.NotNull(Wait<R963NewEmployee>(done => EmployeeManager.NewEmployee("王五", "13800000003", "业务员", "1", null, true, false, done, Assert.Fail)));
            }
        }

        // H3：业代列表与修改权限；H4：奖励目标、奖励与分润设置
        [Fact]
        public void SalesRepsAreListedAndTheirRightsRewardsAndSharingSaved()
        {
            using (new DataStandIn(("srmanage_1180", "[{\"busCustomerId\":\"21\",\"busName\":\"赵六\",\"mobile\":\"13900000001\",\"canEditPrice\":\"1\",\"canEditQuantity\":\"0\",\"relationStatus\":\"1\"}]"),
                ("sr_1171", "[{\"id\":\"1\",\"month\":\"2024-05\",\"reward\":\"500\",\"remark\":\"拜访50家\",\"srCustomerId\":\"21\"}]")))
            {
                // This callback reports success as a flag, so a failure becomes null here and the
                // Single call below throws.
                var srs = Wait<R11801Sr[]>(done => EmployeeManager.QuerySrList(null, null, null, null, (ok, msg, r) => done(ok ? r : null)));
                var sr = new ShowSrModel(srs.Single());
                Assert.Equal("赵六", sr.SrData.BusName);
                // IsWhiteList is derived from the seeded record, and this record makes it true.
                Assert.True(sr.IsWhiteList);
                Assert.True(Wait<bool>(done => EmployeeManager.ModifySrRole(sr.SrData.BusCustomerId, "0", "0", (ok, msg, r) => done(ok))));

                // The month and id 21 match the seeded reward record's month and srCustomerId.
                var goals = Wait<R_List<R11711SrRewardGoal>>(done => EmployeeManager.QuerySrRewardGoalList("2024-05", 21, (ok, msg, r) => done(r)));
                Assert.Equal("500", goals.data.Single().Reward);
                Assert.Equal("拜访50家", Wait<R_List<R11713SrReward>>(done => EmployeeManager.QuerySrRewardList("2024-05", 21, (ok, msg, r) => done(r))).data.Single().Remark);
                Assert.True(Wait<bool>(done => EmployeeManager.ModifySrRewardGoal(21, "拜访60家", "600", (ok, msg, r) => done(ok))));
                Assert.True(Wait<bool>(done => EmployeeManager.ModifySrReward(21, "已拜访30家", "200", (ok, msg, r) => done(ok))));
                // Profit sharing reports one result object rather than a success flag, so GotData
                // decides the outcome.
                Assert.True(Wait<bool>(done => EmployeeManager.SubmitSrShardProfit(21, sr.SrData.Mobile, sr.SrData.BusName, "1", "10", r => done(r.GotData()))));
            }
        }

        // H5：业代绩效按业代取
        [Fact]
        public void PerformanceStatisticsAreTheChosenRepsOnly()
        {
            using (new DataStandIn(("sfasr_9805", "[{\"srCustomerId\":\"21\",\"commonOrderCount\":\"3\",\"finishOrderDetailVOList\":{\"data\":[{\"orderNo\":\"SO1\",\"totalMoney\":\"99\"}],\"totalRows\":1,\"totalPages\":1}}]")))
            {
                // The seed is for rep "21", so asking for 21 returns its order count and its
                // nested page of finished orders.
                var stat = Wait<R_Rest_InfoResult<R98052PerformanceStatistics>>(done => EmployeeManager.QuerySrPerformanceStatistics("2024-05", 21, null, FirstPage, done));
                Assert.Equal("3", stat.data.CommonOrderCount);
                Assert.Equal("SO1", stat.data.FinishOrderDetailVOList.data.Single().OrderNo);
                // Asking for rep 22 returns a result whose data is null, which shows the
                // statistics are filtered by rep.
                Assert.Null(Wait<R_Rest_InfoResult<R98052PerformanceStatistics>>(done => EmployeeManager.QuerySrPerformanceStatistics("2024-05", 22, null, FirstPage, done)).data);
            }
        }

        // I1：绑定门店的业代，换绑、解绑；I2：门店绑定到业代、解除绑定
        [Fact]
        public void RepsAndStoresAreListedBoundMovedAndUnbound()
        {
            using (new DataStandIn(("sfasr_9802", "[{\"id\":\"S1\",\"srName\":\"赵六\",\"mobile\":\"13900000001\",\"salerCount\":\"12\"}]"),
                ("sfadealer_9800", "[{\"storeCode\":\"ST1\",\"storeName\":\"便利店\",\"bindSrName\":\"赵六\",\"offline\":\"0\"}]")))
            {
                // The rep is wrapped in ShowSrModel as the screen does, and its salerCount of "12"
                // passes through as SfaSrData.
                var srs = Wait<R_List<R98029getSfaDealerSrBinding>>(done => SfaSrManager.QuerySrList(new ShowSrFilterModel(), FirstPage, (ok, msg, r) => done(r)));
                Assert.Equal("12", new ShowSrModel(srs.data.Single(), 1).SfaSrData.salerCount);
                Assert.True(Wait<bool>(done => SfaSrManager.SrSwitchBinding("S1", "S2", (ok, msg, r) => done(ok))));
                Assert.True(Wait<bool>(done => SfaSrManager.SrUnBinding(new[] { "S1" }, (ok, msg, r) => done(ok))));

                var stores = Wait<R_List<R98001dealerFindBindStores>>(done => SfaSrManager.QueryStoreList(new ShowStoreFilterModel(), FirstPage, (ok, msg, r) => done(r)));
                Assert.Equal("赵六", stores.data.Single().bindSrName);
                Assert.True(Wait<bool>(done => SfaSrManager.BindStoresToSr("S2", new[] { "ST1" }, (ok, msg, r) => done(ok))));
                Assert.True(Wait<bool>(done => SfaSrManager.CancelStoreBind(new[] { "ST1" }, (ok, msg, r) => done(ok))));
            }
        }

        // I3：拜访计划列表、复制、删除、新增，计划详情的门店、调序、移除
        [Fact]
        public void VisitPlansAreListedCopiedAddedReorderedAndDeleted()
        {
            using (new DataStandIn(("sfadealer_9806", "[{\"srCode\":\"S1\",\"planTime\":\"2030-01-02\",\"storeNumber\":\"2\"}]"),
                ("sfadealer_9800", "[{\"finishedVisit\":\"1\",\"unfinishedVisit\":\"1\",\"data\":[{\"id\":5,\"storeName\":\"便利店\",\"sort\":\"2\",\"planTime\":\"2030-01-02\",\"srCode\":\"S1\"},"
                    + "{\"id\":6,\"storeName\":\"超市\",\"sort\":\"1\",\"planTime\":\"2030-01-02\",\"srCode\":\"S1\"}]}]")))
            {
                // Only the id is filled in, because the plan query needs just the rep's code.
                var sr = new ShowSrModel(new R98029getSfaDealerSrBinding { id = "S1" }, 1);
                var plans = Wait<R_List<R98065findSrVisitPlanCollect>>(done => SfaSrManager.QuerySrVisitPlan(sr, new ShowSrFilterModel(), FirstPage, (ok, msg, r) => done(r)));
                var plan = new ShowSrVisitPlan(plans.data.Single(), 1);
                Assert.Equal("2", plan.Info.storeNumber);

                // Both the source range and the reuse range are single days, and the reuse day is
                // tomorrow, which passes the copy rules tested below.
                var copy = new ShowSrCopyVisitPlanModel { SrCode = "S1", StartPlanDate = DateTime.Today, StopPlanDate = DateTime.Today, ReuseStartDate = DateTime.Today.AddDays(1), ReuseStopDate = DateTime.Today.AddDays(1) };
                Assert.True(Wait<bool>(done => SfaSrManager.SrCopyVisitPlan(copy, (ok, msg) => done(ok))));
                // The plan is named by a timestamp string built from the seeded planTime.
                Assert.True(Wait<bool>(done => SfaSrManager.SrDeleteVisitPlan("S1", new[] { "20300102000000" }, r => done(r.GotData()))));

                var detail = Wait<R98003findSrVisitPlan>(done => SfaSrManager.QuerySrVisitPlanDetail(plan, FirstPage, (ok, msg, r) => done(r)));
                // The seeded rows arrive with sort "2" before sort "1". Ordering by sort puts 超市
                // first, which is the order the detail screen shows.
                Assert.Equal(new[] { "超市", "便利店" }, detail.data.OrderBy(s => s.sort).Select(s => s.storeName));
                // The two rows after ordering are swapped, which is the reorder step on the plan
                // detail screen.
                Assert.True(Wait<bool>(done => SfaSrManager.SrExchangeVisitPlan("S1", detail.data[0], detail.data[1], null, r => done(r.GotData()))));
                Assert.True(Wait<bool>(done => SfaSrManager.DeleteSrVisitPlan(new[] { 5 }, (ok, msg, r) => done(ok))));
                Assert.True(Wait<bool>(done => SfaSrManager.SaveSrVisitPlan("2030-01-03", "S1", new[] { "ST1" }, (ok, msg, r) => done(ok))));
            }
        }

        // 复制计划：两段日期都要先后有序，且只能复制到明天及以后
        [Fact]
        public void CopyNeedsOrderedRangesIntoTheFuture()
        {
            // Last week copied into next week passes: each range runs forward and the reuse range
            // starts tomorrow.
            var copy = new ShowSrCopyVisitPlanModel { StartPlanDate = DateTime.Today.AddDays(-7), StopPlanDate = DateTime.Today.AddDays(-1), ReuseStartDate = DateTime.Today.AddDays(1), ReuseStopDate = DateTime.Today.AddDays(7) };
            Assert.True(copy.CheckInputData());

            // A reuse range that starts today is refused, because copies may only go to tomorrow
            // or later.
            copy.ReuseStartDate = DateTime.Today;
            Assert.False(copy.CheckInputData());

            copy.ReuseStartDate = DateTime.Today.AddDays(1);
            // A stop date before the start date is refused.
            copy.StopPlanDate = DateTime.Today.AddDays(-8);
            Assert.False(copy.CheckInputData());

            // A missing stop date is refused rather than treated as open-ended.
            copy.StopPlanDate = null;
            Assert.False(copy.CheckInputData());
        }

        // I5：拜访任务列表、新增、修改、删除
        [Fact]
        public void VisitTasksAreListedAddedEditedAndDeleted()
        {
            // typeParam is a JSON string nested inside the JSON, which gives the picture count
            // "3". delflag 2 and isAllSr "1" drive the row flags checked below.
            using (new DataStandIn(("sfadealer_9800", "[{\"id\":\"T1\",\"taskName\":\"货架陈列\",\"taskType\":\"1\",\"typeParam\":\"{\\\"picNum\\\":\\\"3\\\"}\",\"taskStatus\":\"1\",\"isAllSr\":\"1\",\"delflag\":2}]")))
            {
                var tasks = Wait<List<R98007findSrTask>>(done => SfaSrManager.QuerySrTaskList((ok, msg, r) => done(r)));
                var row = new ShowVisitTaskModel(tasks.Single(), 1);
                // taskType "1" maps to the display name 陈列任务.
                Assert.Equal("陈列任务", row.TaskType.Value);
                Assert.Equal("3", row.SelectedPicNum);
                Assert.False(row.CanDelete);
                // isAllSr "1" means the task goes to all reps, so IsPartSr is false.
                Assert.False(row.IsPartSr);

                var added = new ShowVisitTaskModel { TaskName = "问题反馈" };
                Assert.True(Wait<bool>(done => SfaSrManager.SaveSrTaskList(added, (ok, msg, r) => done(ok))));
                row.TaskName = "冰柜陈列";
                Assert.True(Wait<bool>(done => SfaSrManager.EditSrTaskList(row, (ok, msg, r) => done(ok))));
                Assert.True(Wait<bool>(done => SfaSrManager.DeleteSrTaskList(new[] { "T1" }, (ok, msg, r) => done(ok))));
            }
        }

        [Fact]
        public void PhotoTaskWithoutParametersIsListed()
        {
            // The same task type without typeParam must still be listed, so a missing parameter
            // string does not stop the list from loading.
            using (new DataStandIn(("sfadealer_9800", "[{\"id\":\"T2\",\"taskName\":\"门头照\",\"taskType\":\"1\",\"taskStatus\":\"1\",\"isAllSr\":\"1\",\"delflag\":1}]")))
            {
                var tasks = Wait<List<R98007findSrTask>>(done => SfaSrManager.QuerySrTaskList((ok, msg, r) => done(r)));
                Assert.Equal("陈列任务", new ShowVisitTaskModel(tasks.Single(), 1).TaskType.Value);
            }
        }

        // 任务要有名称；发给部分业代时要选了业代
        [Fact]
        public void TaskNeedsANameAndItsRepsWhenForSomeReps()
        {
            // CheckInput reports one message at a time, through ref msg. An empty task fails first
            // on its name.
            var task = new ShowVisitTaskModel();
            string msg = null;
            Assert.False(task.CheckInput(ref msg));
            Assert.Equal("任务名称不能为空", msg);

            task.TaskName = "货架陈列";
            // Target "0" is the choice that needs reps chosen. With a name but no reps, the check
            // moves on to the rep rule.
            task.SelectedTarget = task.TargetList.Single(t => t.Key == "0");
            Assert.False(task.CheckInput(ref msg));
            Assert.Equal("请选择业代", msg);

            // Giving the task one rep satisfies the last rule.
            task.SrList = new[] { new ShowSrModel(new R98029getSfaDealerSrBinding { id = "S1", srName = "赵六" }, 1) };
            Assert.True(task.CheckInput(ref msg));
        }

        // I6：拜访记录汇总、明细里的陈列照片
        [Fact]
        public void VisitRecordsAndTheirDisplayPhotosAreRead()
        {
            using (new DataStandIn(("sfadealer_9800", "[{\"srName\":\"赵六\",\"visitDate\":\"2024-05-01\",\"isComplete\":\"1\",\"sfaSrVisitLogInfoList\":[{\"id\":\"V1\",\"srCode\":\"S1\",\"storeCode\":\"ST1\",\"storeName\":\"便利店\",\"unusual\":\"0\",\"sfaTaskTemplateInfoList\":[{\"id\":\"T1\",\"taskName\":\"货架陈列\"}]}]}]"),
                ("sfasr_9803", "[{\"type\":1,\"taskName\":\"货架陈列\",\"data\":[{\"imgName\":\"a.jpg\",\"imgUrl\":\"http://127.0.0.1/a.jpg\"}]}]")))
            {
                // The SrName filter matches the seeded summary, so one visit with its task list
                // comes back.
                var summary = Wait<R_List<R98008findSrVisitLogSummaryList>>(done => SfaSrManager.QuerySrVisitLog(new ShowSrFilterModel { SrName = "赵六" }, FirstPage, (ok, msg, r) => done(r)));
                var visit = summary.data.Single().SfaSrVisitLogInfoList.Single();
                Assert.Equal("便利店", visit.storeName);

                // The rep, store, visit and task ids all come from the summary, which is how the
                // detail screen finds a visit's display photos.
                var task = Wait<R98030getvisitTask>(done => SfaSrManager.QueryVisitTask(visit.srCode, visit.storeCode, visit.id, visit.sfaTaskTemplateInfoList[0].id, (ok, msg, r) => done(r)));
                Assert.Equal(1, task.type);
                Assert.Equal("http://127.0.0.1/a.jpg", task.data.Single().imgUrl);
            }
        }
    }
}

/*
 * Wraps one of several API records as a data grid row, and each constructor fills only its own
 * record property, plus SortIndex or a derived display value, leaving the other record properties
 * null. Only the constructor taking R11801Sr fills SrData and the two option lists. CheckChanged
 * and ResetData read SrData and those lists, so call them only on rows built from R11801Sr.
 * Setting ModifyQtyOp or ModifyPriceOp calls CheckChanged, which sets DataChanged by comparing the
 * selected keys with the values stored on SrData.
 */
using System.Collections.Generic;
using System.Linq;
using WelneTia.Logic.ApiClient;
using QuavoTor.Common.Logging;
using QuavoTor.Logic.Manager;

namespace WelneTia.Model.Bindable
{
    public class ShowSrModel : QuavoTor.Model.Bindable.BaseDataGridModel
    {

        /// <summary>
        /// Filled only by the constructor that takes an R98008findSrVisitLogList, and null on every
        /// other row.
        /// </summary>
        public R98008findSrVisitLogList SrVisitLog { get; set; }

        /// <summary>
        /// 计划拜访总结
        /// </summary>
        public R98008findSrVisitLogSummaryList SrVisitLogSummary { get; set; }

        /// <summary>
        /// 业代
        /// </summary>
        public R98029getSfaDealerSrBinding SfaSrData { get; set; }

        /// <summary>
        /// 计划拜访门店
        /// </summary>
        public SrVisitStore SrVisitPlan { get; set; }

        /// <summary>
        /// 业代经销商奖励目标
        /// </summary>
        public R11711SrRewardGoal SrRewardGoal { get; set; }

        /// <summary>
        /// 业代tab页
        /// </summary>
        public R11801Sr SrData { get; set; }

        /// <summary>
        /// 业代经销商奖励记录
        /// </summary>
        public R11713SrReward SrReward { get; set; }

        /// <summary>
        /// 业代核销列表model
        /// </summary>
        public R11804SrCouponUse SrCouponData { get; set; }

        /// <summary>
        /// Builds an editable row whose two selections start at the record's stored values, so the
        /// row starts out unchanged.
        /// </summary>
        public ShowSrModel(R11801Sr sr)
        {
            SrData = sr;
            // Both lists get the same entries in the same order, so any key offered for price is
            // also offered for quantity.
            ModifyPriceOpList = new List<KeyValuePair<string, string>>();
            ModifyQtyOpList = new List<KeyValuePair<string, string>>();
            var orderLimitDict = BaseManager.GetCommonDict("orderLimit");
            foreach (var item in orderLimitDict)
            {
                ModifyPriceOpList.Add(item);
                ModifyQtyOpList.Add(item);
            }

            // While this line runs, ModifyQtyOp is still the default pair, so DataChanged can
            // briefly be true until the next line recomputes it. If no entry in orderLimit matches
            // the stored value, FirstOrDefault gives a pair with a null Key. Unless the stored
            // value is itself null, that null Key differs from it, and the row starts marked as
            // changed.
            ModifyPriceOp = ModifyPriceOpList.FirstOrDefault(p => p.Key == sr.CanEditPrice); //修改单价
            ModifyQtyOp = ModifyQtyOpList.FirstOrDefault(p => p.Key == sr.CanEditQuantity);  //修改数量
            // Only the exact string "1" gives true, and any other status, including null, gives
            // false.
            IsShardProfit = sr.ShareStatus == "1";//是否参与
            IsWhiteList = sr.RelationStatus == "1";//是否白名单
        }


        /// <summary>
        /// 业代
        /// </summary>
        public ShowSrModel(R98029getSfaDealerSrBinding r98029getSfaDealerSrBinding, int sortIndex)
        {
            // Display-only row, and ToString returns this record's srName.
            this.SfaSrData = r98029getSfaDealerSrBinding;
            this.SortIndex = sortIndex;
        }
        /// <summary>
        /// 计划拜访门稿
        /// </summary>
        public ShowSrModel(SrVisitStore srVisitPlan, int sortIndex)
        {
            this.SrVisitPlan = srVisitPlan;
            this.SortIndex = sortIndex;
            // Status "2" shows 已完成, and every other value, including null, shows 未完成.
            if (srVisitPlan.status == "2")
            {
                this.PlanStatus = "已完成";
            }
            else
            {
                this.PlanStatus = "未完成";
            }
        }
        /// <summary>
        /// 业代经销商产品优惠券核销
        /// </summary>
        public ShowSrModel(R11804SrCouponUse sr, int sortIndex)
        {
            this.SrCouponData = sr;
            this.SortIndex = sortIndex;
        }
        /// <summary>
        /// 业代经销商拜访明细
        /// </summary>
        public ShowSrModel(R98008findSrVisitLogList r98008findSrVisitLogList, int sortIndex, KeyValuePair<string, string> status)
        {
            this.SrVisitLog = r98008findSrVisitLogList;
            this.SortIndex = sortIndex;
            // The status pair is stored as given and is not checked against any list.
            this.PostionStatus = status;
        }

        /// <summary>
        /// 业代经销商拜访明细--总结
        /// </summary>
        public ShowSrModel(R98008findSrVisitLogSummaryList SrVisitLogSummaryList, int sortIndex, KeyValuePair<string, string> status)
        {
            this.SrVisitLogSummary = SrVisitLogSummaryList;
            this.SortIndex = sortIndex;
            this.CompletedStatus = status;
        }
        /// <summary>
        /// 业代经销商奖励目标
        /// </summary>
        public ShowSrModel(R11711SrRewardGoal item)
        {
            this.SrRewardGoal = item;
        }
        /// <summary>
        /// 业代经销商奖励记录
        /// </summary>
        public ShowSrModel(R11713SrReward item)
        {
            this.SrReward = item;
        }

        private string _planStatus;
        /// <summary>
        /// 计划拜访
        /// </summary>
        public string PlanStatus
        {
            get { return _planStatus; }
            set { Set(() => this.PlanStatus, ref _planStatus, value); }
        }

        private KeyValuePair<string, string> _postionStatus;
        /// <summary>
        /// 经销商拜访明细--经销商定位
        /// </summary>
        public KeyValuePair<string, string> PostionStatus
        {
            get { return _postionStatus; }
            set { Set(() => this.PostionStatus, ref _postionStatus, value); }
        }

        private KeyValuePair<string, string> _completedStatus;
        /// <summary>
        /// 经销商拜访明细--经销商拜访完成
        /// </summary>
        public KeyValuePair<string, string> CompletedStatus
        {
            get { return _completedStatus; }
            set { Set(() => this.CompletedStatus, ref _completedStatus, value); }
        }


        /// <summary>
        /// 是否白名单
        /// </summary>
        public bool IsWhiteList { get; set; }

        private List<KeyValuePair<string, string>> _modifyPriceOpList;
        /// <summary>
        /// 允许下单时修改单价
        /// </summary>
        public List<KeyValuePair<string, string>> ModifyPriceOpList //允许下单时修改单价
        {
            get { return _modifyPriceOpList; }
            set { Set(() => this.ModifyPriceOpList, ref _modifyPriceOpList, value); }
        }

        private List<KeyValuePair<string, string>> _modifyQtyOpList;
        /// <summary>
        /// 允许下单时修改数量
        /// </summary>
        public List<KeyValuePair<string, string>> ModifyQtyOpList //允许下单时修改数量
        {
            get { return _modifyQtyOpList; }
            set { Set(() => this.ModifyQtyOpList, ref _modifyQtyOpList, value); }
        }

        private KeyValuePair<string, string> _modifyQtyOp;
        /// <summary>
        /// 允许下单时修改数量
        /// </summary>
        public KeyValuePair<string, string> ModifyQtyOp //允许下单时修改数量
        {
            get { return _modifyQtyOp; }
            set { Set(() => this.ModifyQtyOp, ref _modifyQtyOp, value); this.CheckChanged(); }
        }

        private KeyValuePair<string, string> _modifyPriceOp;
        /// <summary>
        /// 允许下单时修改单价
        /// </summary>
        public KeyValuePair<string, string> ModifyPriceOp //允许下单时修改单价
        {
            get { return _modifyPriceOp; }
            set { Set(() => this.ModifyPriceOp, ref _modifyPriceOp, value); this.CheckChanged(); }
        }

        private bool _isShardProfit;
        /// <summary>
        /// 是否参与工贸费用分享
        /// </summary>
        public bool IsShardProfit //是否参与工贸费用分享
        {
            get { return _isShardProfit; }
            set { Set(() => this.IsShardProfit, ref _isShardProfit, value); }
        }

        /// <summary>
        /// DataChanged is true when either selected key differs from SrData. For example, with
        /// CanEditQuantity "1" and CanEditPrice "0", choosing quantity key "0" gives true. Setting
        /// it back to "1" gives false again, because the price key still matches.
        /// </summary>
        public override void CheckChanged(bool fromVm = false)
        {
            if (this.ModifyQtyOp.Key != SrData.CanEditQuantity)
            {
                DataChanged = true;
            }
            else if (this.ModifyPriceOp.Key != SrData.CanEditPrice)
            {
                DataChanged = true;
            }
            else
            {
                // Reached only when both keys equal their stored values, so restoring the original
                // selections clears the flag.
                DataChanged = false;
            }
            // The base class runs after DataChanged is decided, so it sees the updated value.
            base.CheckChanged(fromVm);
        }

        public override void ResetData()
        {
            // Writing the fields through Set skips the property setters and their CheckChanged
            // calls. CheckChanged then runs once, after both selections are restored.
            this.Set(() => this.ModifyQtyOp, ref _modifyQtyOp, ModifyQtyOpList.FirstOrDefault(p => p.Key == SrData.CanEditQuantity));
            this.Set(() => this.ModifyPriceOp, ref _modifyPriceOp, ModifyPriceOpList.FirstOrDefault(p => p.Key == SrData.CanEditPrice));
            CheckChanged();
        }

        public override string ToString()
        {
            // Returns null for rows not built from R98029getSfaDealerSrBinding.
            return SfaSrData?.srName;
        }
    }
}

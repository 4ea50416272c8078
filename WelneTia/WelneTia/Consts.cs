namespace WelneTia
{
    public class Consts : QuavoTor.Consts
    {
        /// <summary>
        /// Settings key for the default number of days before delivery.
        /// </summary>
        public const string OrderDeliverDefaultDaysInterval = "orderDeliverDefaultDaysInterval";
        public const string OrderDeliverDefaultDriver = "orderDeliverDefaultDriver";
        /// <summary>
        /// 所有
        /// </summary>
        public const string All = "all";
        /// <summary>
        /// 字典中订单来源的key
        /// </summary>
        public const string Dict_orderSource = "orderSource";
        /// <summary>
        /// 字典中sr订单来源的key
        /// </summary>
        public const string Dict_orderSource_Sr = "orderSource_Sr";
        /// <summary>
        /// 字典中华谱海订单来源的key
        /// </summary>
        public const string Dict_orderSource_Bratenex = "orderSource_Bratenex";
        #region 华普海bill
        /// <summary>
        /// 华普海信息汇总 账单状态"完结"
        /// </summary>
        public const string BillSummaryType_Complated = "C";

        /// <summary>
        /// 华普海信息汇总 账单状态"结款"
        /// </summary>
        public const string BillSummaryType_Settlement = "P";

        /// <summary>
        /// 华普海信息汇总 账单明细 "托结费用/代销转入托结" Billtype:0
        /// </summary>
        public const int Int0Hk = 0;
        /// <summary>
        /// 华普海信息汇总 账单明细 "厂家(新)现返调货差别"（可用余额） Billtype:1
        /// </summary>
        public const int Int1Hxdyhcb = 1;
        /// <summary>
        /// 华普海信息汇总 账单明细 "厂家(新)当货返现差别"（托结费用） Billtype:2
        /// </summary>
        public const int Int2Hdhyhcb = 2;
        /// <summary>
        /// 华普海信息汇总 账单明细 "配赠返现差别"（可用积分） Billtype:3
        /// </summary>
        public const int Int3Ppyhcb = 3;
        /// <summary>
        /// 华普海信息汇总 账单明细 "扫码累计金额"（核销金额） Billtype:4
        /// </summary>
        public const int Int4Sjljje = 4;
        /// <summary>
        /// 华普海信息汇总 账单明细 "150单店佣金"（二级折扣+香发收服务费） Billtype:5
        /// </summary>
        public const int Int518dcje = 5;
        /// <summary>
        /// 华普海信息汇总 账单明细 "平台订单服务费" Billtype:6
        /// </summary>
        public const int Int6Ptddfwf = 6;
        /// <summary>
        /// 华普海信息汇总 账单明细 "到货核实服务费" Billtype:7
        /// </summary>
        public const int Int7Dhhfwf = 7;
        /// <summary>
        /// 华普海信息汇总 账单明细 "扫码提佣" Billtype:8
        /// </summary>
        public const int Int8Tz = 8;
        /// <summary>
        /// 华普海信息汇总 账单明细 "520冲抵佣金" Billtype:9
        /// </summary>
        public const int Int9Yckk = 9;
        /// <summary>
        /// 华普海信息汇总 账单明细 "进销存系统服务费" Billtype:10
        /// </summary>
        public const int Int10Jxssxf = 10;
        /// <summary>
        /// 华普海信息汇总 账单明细 "安装类广告费" Billtype:11
        /// </summary>
        public const int Int11Zqfwf = 11;
        /// <summary>
        /// 华普海信息汇总 账单明细 "新店开通服务费" Billtype:12
        /// </summary>
        public const int Int12Zzfwf = 12;
        #endregion
        /// <summary>
        /// 部分核销状态
        /// </summary>
        public const string VerifyType_Part = "2";
        /// <summary>
        /// 华度汉订单(订单来源)
        /// </summary>
        public const string OrderSource_HDH = "hdh001";
        /// <summary>
        /// 华度汉退货单(订单来源)
        /// </summary>
        public const string OrderSource_HDHTHD = "HDHTHD";
        /// <summary>
        /// 普通订单(订单来源)
        /// </summary>
        public const string OrderSource_Ptdd = "001";
        /// <summary>
        /// 华普海订单状态:未发货
        /// </summary>
        public const string BRATENEXOrderStatus_UnSend = "1";
        /// <summary>
        /// 华谱海订单状态:待退货
        /// </summary>
        public const string BRATENEXOrderStatus_UnReturn = "8";
        /// <summary>
        /// "sr订单来源 0:自主下单1:拜访建议"
        /// </summary>
        public const string SrOrderSource_Independent = "0";

        /// <summary>
        /// "sr订单来源 0:自主下单1:拜访建议"
        /// </summary>
        public const string SrOrderSource_Suggest = "1";

        /// <summary>
        /// Bill detail type keys are strings, unlike the integer Billtype constants above.
        /// </summary>
        public const string BratenexBillDetailType_ConsignLoanKey = "0";
        public const string BratenexBillDetailType_PremiumKey = "16";
        public const string BratenexBillDetailType_DiscountLoanKey = "17";

        /// <summary>
        /// Inclusive bounds for an exchange product count, 0 to 999.
        /// </summary>
        public const int ExchangeProdMaxCount = 999;
        public const int ExchangeProdMinCount = 0;

        /// <summary>
        /// 活动状态-未开放
        /// </summary>
        public const string ActivityStatus_UnOpen = "0";
        /// <summary>
        /// 活动状态-已开放
        /// </summary>
        public const string ActivityStatus_IsOpen = "1";
        /// <summary>
        /// 活动状态-已关闭
        /// </summary>
        public const string ActivityStatus_IsClosed = "2";
        /// <summary>
        /// 活动删除状态-已删除
        /// </summary>
        public const string ActivityStatus_IsDelete = "0";
        /// <summary>
        /// 活动删除状态-未删除
        /// </summary>
        public const string ActivityStatus_UnDelete = "1";

        /// <summary>
        /// 门店类型 store
        /// </summary>
        public const string Param_StoreType_Store = "saler";
        /// <summary>
        /// 门店类型 dst
        /// </summary>
        public const string Param_StoreType_Dst = "dst";
        /// <summary>
        /// 门店类型 cod
        /// </summary>
        public const string Param_StoreType_Cod = "cod";
        /// <summary>
        /// 门店类型 vtc
        /// </summary>
        public const string Param_StoreType_Vtc = "vtc";

        /// <summary>
        /// SR报酬上月计提
        /// </summary>
        public const string Param_SrReward_Reward = "Reward";

        /// <summary>
        /// SR目标上月计提
        /// </summary>
        public const string Param_SrReward_RewardGoal = "RewardGoal";
        /// <summary>
        /// 门店配送方式 1: 配送 
        /// </summary>
        public const string Param_DeliverType_Pst = "1";

        /// <summary>
        /// Upper limit on coupons for an SR.
        /// </summary>
        public const int Param_SrMaxCouponCount = 100;

        /// <summary>
        /// 新增经销商优惠券页面中优惠券名称的只读
        /// </summary>
        public const string Param_NewCouponReadonly = "readonly";

        /// <summary>
        /// Displayed binding labels; comparisons against them must match these exact strings.
        /// </summary>
        public const string Param_StoreNoBindSr = "未绑定";

        public const string Param_StoreBindSr = "已绑定";

        /// <summary>
        /// 仓库类型：所有
        /// </summary>
        public const string WarehouseType_All = null;

        /// <summary>
        /// 仓库类型：主仓库
        /// </summary>
        public const string WarehouseType_Main = "1";

        /// <summary>
        /// 仓库类型：分仓库
        /// </summary>
        public const string WarehouseType_Part = "2";
        /// <summary>
        /// 仓库类型：主实物仓库
        /// </summary>
        public const string WarehouseType_MainReal = "3";
        /// <summary>
        /// 页面参数:白名单
        /// </summary>
        public const string ViewParam_WhiteList = "WhiteList";

        /// <summary>
        /// 经销商门店类型 (门店类型)
        /// S_sr
        /// </summary>
        public const string WhiteList_SrType = "sr";
        /// <summary>
        /// 经销商门店类型 (门店类型)
        /// S_050
        /// </summary>
        public const string WhiteList_SalerType = "saler";
    }
}

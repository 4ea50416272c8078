/*
 * Holds the criteria for a coupon query as bindable fields: lookup pairs for type, status, damage
 * type and usage rule, free text for name, store mobile and code, and optional begin and end dates
 * for dispensing, creation and use. Every criterion except IssueType is written through the base
 * class's Set helper, since IssueType is a plain auto-property. Four read-only string properties
 * turn the dispense and use ranges into date-only text. Each gives an empty string when its bound
 * is unset.
 */
using System;
using System.Collections.Generic;
using QuavoTor.Model;

namespace WelneTia.Model.Bindable
{
    public class ShowCouponFilterModel : BaseModel
    {
        /// <summary>
        /// 优惠券类型
        ///  0034  平台赠劵
        ///  0040  用户优惠券
        ///  0041  用户代金券
        ///  0042  用户折扣券
        ///  0043  用户满减券
        ///  0044  运费满减券
        ///  0045  服务费满减券
        ///  0046  商户满减券
        ///  0048  商户赠劵
        ///  0049  商户抵用券
        /// </summary>
        private KeyValuePair<string, string> _couponType;
        /// <summary>
        /// Key holds one of the type codes listed above and Value its display text; an unset pair
        /// is the default, with both Key and Value null.
        /// </summary>
        public KeyValuePair<string, string> CouponType
        {
            set { Set(() => CouponType, ref _couponType, value); }
            get { return _couponType; }
        }
        /// <summary>
        /// 1团油券 2 流量充值优惠券 3商户优惠券 4平台优惠券 5天猫优惠券 6商户折扣优惠券
        /// </summary>
        public int IssueType { get; set; }
        private string _couponName;
        /// <summary>
        /// 优惠劵名称
        /// </summary>
        public string CouponName
        {
            set { Set(() => CouponName, ref _couponName, value); }
            get { return _couponName; }
        }

        private string _storeMobile;
        public string StoreMobile
        {
            set { Set(() => StoreMobile, ref _storeMobile, value); }
            get { return _storeMobile; }
        }

        /// <summary>
        /// 优惠劵状态
        /// </summary>
        private KeyValuePair<string, string> _couponStatus;
        /// <summary>
        /// Same pair shape as CouponType: a status code in Key and its text in Value, left as the
        /// default pair when no status is chosen.
        /// </summary>
        public KeyValuePair<string, string> CouponStatus
        {
            set { Set(() => CouponStatus, ref _couponStatus, value); }
            get { return _couponStatus; }
        }

        private KeyValuePair<string, string> _damageType;
        public KeyValuePair<string, string> DamageType
        {
            set { Set(() => DamageType, ref _damageType, value); }
            get { return _damageType; }
        }
        /// <summary>
        /// 使用规则
        /// 001 通用  002  以旧换新  003 买赠  004 嘉年华  005 拼团  006 砍价
        /// </summary>
        private KeyValuePair<string, string> _applyRuleType;
        public KeyValuePair<string, string> ApplyRuleType
        {
            set { Set(() => ApplyRuleType, ref _applyRuleType, value); }
            get { return _applyRuleType; }
        }

        /// <summary>
        /// 可领取时间
        /// </summary>
        private DateTime? _dispenseTimeBegin;
        /// <summary>
        /// Nullable so either end of the dispense range can be left unset; a null here makes
        /// IssuingTimeBeginString return an empty string.
        /// </summary>
        public DateTime? DispenseTimeBegin
        {
            get { return _dispenseTimeBegin; }
            set { Set(() => DispenseTimeBegin, ref _dispenseTimeBegin, value); }
        }
        /// <summary>
        /// 可领取时间
        /// </summary>
        private DateTime? _dispenseTimeEnd;
        public DateTime? DispenseTimeEnd
        {
            get { return _dispenseTimeEnd; }
            set { Set(() => DispenseTimeEnd, ref _dispenseTimeEnd, value); }
        }

        /// <summary>
        /// 创建时间
        /// </summary>
        private DateTime? _createdTimeBegin;
        /// <summary>
        /// The creation range has no string counterpart below, unlike the dispense and use ranges.
        /// </summary>
        public DateTime? CreatedTimeBegin
        {
            get { return _createdTimeBegin; }
            set { Set(() => CreatedTimeBegin, ref _createdTimeBegin, value); }
        }

        private DateTime? _createdTimeEnd;
        public DateTime? CreatedTimeEnd
        {
            get { return _createdTimeEnd; }
            set { Set(() => CreatedTimeEnd, ref _createdTimeEnd, value); }
        }

        /// <summary>
        /// 结束时间
        /// </summary>
        private DateTime? _couponUseTimeBegin;
        /// <summary>
        /// Begin of the use-time range; CouponUseTimeBeginString formats it.
        /// </summary>
        public DateTime? CouponUseTimeBegin
        {
            get { return _couponUseTimeBegin; }
            set { Set(() => CouponUseTimeBegin, ref _couponUseTimeBegin, value); }
        }

        private DateTime? _couponUseTimeEnd;
        public DateTime? CouponUseTimeEnd
        {
            get { return _couponUseTimeEnd; }
            set { Set(() => CouponUseTimeEnd, ref _couponUseTimeEnd, value); }
        }

        private string _couponCode;
        public string CouponCode
        {
            set { Set(() => CouponCode, ref _couponCode, value); }
            get { return _couponCode; }
        }

        /// <summary>
        /// Reads DispenseTimeBegin, despite the Issuing name, and has no backing field, so it is
        /// recomputed on every read. The "{0:yyyy-MM-dd}" format drops the time of day, so a value
        /// at any hour becomes just year, month and day joined by hyphens.
        /// </summary>
        public string IssuingTimeBeginString
        {
            get {

                // An unset bound returns string.Empty explicitly instead of passing null into the
                // format call.
                if (!DispenseTimeBegin.HasValue)
                    return string.Empty;

                return string.Format("{0:yyyy-MM-dd}", DispenseTimeBegin);

            }
        }

        /// <summary>
        /// Same date-only formatting as IssuingTimeBeginString, applied to DispenseTimeEnd.
        /// </summary>
        public string IssuingTimeEndString
        {
            get
            {
                if (!DispenseTimeEnd.HasValue)
                    return string.Empty;

                return string.Format("{0:yyyy-MM-dd}", DispenseTimeEnd);
            }
        }

        /// <summary>
        /// Date-only text of CouponUseTimeBegin, empty when unset.
        /// </summary>
        public string CouponUseTimeBeginString
        {
            get
            {
                if (!CouponUseTimeBegin.HasValue)
                    return string.Empty;

                return string.Format("{0:yyyy-MM-dd}", CouponUseTimeBegin);

            }
        }

        /// <summary>
        /// Date-only text of CouponUseTimeEnd, empty when unset.
        /// </summary>
        public string CouponUseTimeEndString
        {
            get
            {
                if (!CouponUseTimeEnd.HasValue)
                    return string.Empty;

                return string.Format("{0:yyyy-MM-dd}", CouponUseTimeEnd);
            }
        }

    }
}

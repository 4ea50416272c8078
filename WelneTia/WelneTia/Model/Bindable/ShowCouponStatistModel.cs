/*
 * Wraps one List977 record as a grid row. On construction it turns the record's raw couponType and
 * payType codes into display pairs, looked up in the "couponType" and "ruleCode" common
 * dictionaries. The pairs, the record, a name and an unused flag can then be bound, each written
 * through the base Set helper.
 */
using System.Collections.Generic;
using System.Linq;
using WelneTia.Model.Contract;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Bindable;

namespace WelneTia.Model.Bindable
{
    public class ShowCouponStatistModel : BaseDataGridModel
    {
        public ShowCouponStatistModel(List977 list977)
        {
            this.ShowData = list977;
            // The lookup picks the entry whose Key equals the record's couponType; when none
            // matches, FirstOrDefault yields the default pair with null Key and Value. ShowData
            // must be set first because both lookups read it.
            List<KeyValuePair<string, string>> couponTypes = BaseManager.GetCommonDict("couponType");

            Set(() => CouponType, ref _couponType, couponTypes.FirstOrDefault(p => p.Key == ShowData.couponType));

            List<KeyValuePair<string, string>> payTypes = BaseManager.GetCommonDict("ruleCode");

            // The pay type comes from the "ruleCode" dictionary, whose codes are the usage rules
            // listed on PayType below.
            Set(() => PayType, ref _payType, payTypes.FirstOrDefault(p => p.Key == ShowData.payType));
        }

        private bool _isUnused;

        /// <summary>
        /// 优惠券类型
        ///
        /// 0034平台赠劵
        /// 0040用户优惠券
        /// 0041用户代金券
        /// 0042用户折扣券
        /// 0043用户满减券
        /// 0044运费满减券
        /// 0045服务费满减券
        /// 0046商户满减券
        /// 0048商户赠劵
        /// 0049商户抵用券
        /// </summary>
        private KeyValuePair<string, string> _couponType;
        public KeyValuePair<string, string> CouponType
        {
            set { Set(() => CouponType, ref _couponType, value); }
            get { return _couponType; }
        }

        /// <summary>
        /// 使用规则
        /// 001 通用  002 以旧换新  003 买赠  004嘉年华  005拼团  006砍价
        /// </summary>
        private KeyValuePair<string, string> _payType;
        public KeyValuePair<string, string> PayType
        {
            set { Set(() => PayType, ref _payType, value); }
            get { return _payType; }
        }
        /// <summary>
        /// The constructor does not fill this, so it stays null until assigned.
        /// </summary>
        public string CouponName
        {
            set { Set(() => CouponName, ref _couponName, value); }
            get { return _couponName; }
        }
        private string _couponName;

        /// <summary>
        /// 优惠券数据
        /// </summary>
        private List977 _showData;
        public List977 ShowData
        {
            set { Set(() => ShowData, ref _showData, value); }
            get { return _showData; }
        }
        /// <summary>
        /// 未使用优惠券数据
        /// </summary>
        public bool IsUnused
        {
            set { Set(() => IsUnused, ref _isUnused, value); }
            get { return _isUnused; }
        }

    }
}

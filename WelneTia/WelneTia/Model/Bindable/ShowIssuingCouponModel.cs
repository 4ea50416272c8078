/*
 * Wraps one List976 coupon record for data-grid display, turning its couponType, status and
 * couponResourceType codes into code/name pairs looked up in BaseManager's common dictionaries,
 * and flags whether the coupon is unused. The constructor does every lookup once, and the
 * properties raise change notification through the base Set method.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using WelneTia.Model.Contract;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Bindable;

namespace WelneTia.Model.Bindable
{
	/// <summary>
	/// 发放优惠券显示Model
	/// </summary>
	public class ShowIssuingCouponModel : BaseDataGridModel
	{
        private bool _isUnused;//是否未使用
        private List976 _showData;//显示优惠券信息
        private KeyValuePair<string, string> _couponType;        //优惠券类型
        private KeyValuePair<string, string> _couponStatus;      //优惠券状态
        private KeyValuePair<string, string> _couponResourceType;//优惠券种类
	    public ShowIssuingCouponModel(List976 list976)
	    {
	        // ShowData must be assigned first, because the lookups below read their codes from it.
	        ShowData = list976;
            var couponTypeCommons = BaseManager.GetCommonDict("couponType");
            var couponStatusCommons = BaseManager.GetCommonDict("couponUseStatus");
            var couponResourceTypeCommons = BaseManager.GetCommonDict("couponResourceTypes");
	        // When no dictionary entry matches the code, FirstOrDefault yields a default pair
	        // whose key and value are both null.
	        Set(() => CouponType, ref _couponType, couponTypeCommons.FirstOrDefault(p => p.Key == ShowData.couponType)); 
	        Set(() => CouponStatus, ref _couponStatus, couponStatusCommons.FirstOrDefault(p => p.Key == ShowData.status)); 
	        Set(() => CouponResourceType, ref _couponResourceType, couponResourceTypeCommons.FirstOrDefault(p => p.Key == ShowData.couponResourceType));
	        // Matches the status key against the key whose name is "未使用". If neither is found,
	        // both keys are null, so IsUnused becomes true.
	        IsUnused = CouponStatus.Key == couponStatusCommons.FirstOrDefault(s => s.Value == "未使用").Key;
	    }

	    /// <summary>
	    /// Setting these pairs only notifies the view; ShowData's codes are not changed.
	    /// </summary>
	    public KeyValuePair<string, string> CouponType
	    {
            get { return _couponType; }
            set { Set(() => CouponType, ref _couponType, value); }
	    }

        public KeyValuePair<string, string> CouponStatus
        {
            get { return _couponStatus; }
            set { Set(() => CouponStatus, ref _couponStatus, value); }
        }

        public KeyValuePair<string, string> CouponResourceType
        {
            get { return _couponResourceType; }
            set { Set(() => CouponResourceType, ref _couponResourceType, value); }
        }
        /// <summary>
        /// 显示优惠券信息
        /// </summary>
        public List976 ShowData
        {
            get { return _showData; }
            set { Set(() => ShowData, ref _showData, value); }
        }

        /// <summary>
        /// 优惠券状态是否为未使用
        /// </summary>
        public bool IsUnused
        {
            get { return _isUnused; }
            set { Set(() => IsUnused, ref _isUnused, value); }
        }
	}
}

/*
 * Bindable row for one rule level of a coupon. Each editable value is stored in a backing field
 * and set through Set, which raises change notification for the bound editor. Numbers are
 * nullable, so an empty input stays null instead of becoming zero. Which fields apply depends on
 * CouponGrade, and IsReadonly is fixed when the row is created.
 */
using System.Collections.Generic;
using QuavoTor.Model.Bindable;

namespace WelneTia.Model.Bindable
{
    /// <summary>
    /// 优惠券的一级规则（满减、满折、满赠、每满），按CouponGrade选择显示模板
    /// </summary>
    public class ShowCouponGradeModel : BaseDataGridModel
    {
        /// <summary>
        /// sortIndex gives the row's position. isReadonly defaults to false, meaning an editable
        /// row.
        /// </summary>
        public ShowCouponGradeModel(int sortIndex, bool isReadonly = false)
        {
            SortIndex = sortIndex;
            IsReadonly = isReadonly;
        }

        /// <summary>
        /// 只读（查看优惠券时）
        /// </summary>
        public bool IsReadonly { get; private set; }

        /// <summary>
        /// 选择赠品，BackInfo为选择结果
        /// </summary>
        public DeliverPostBackModel GiftPost { get; } = new DeliverPostBackModel();

        private CouponGradeEnum _couponGrade;
        /// <summary>
        /// 规则类型
        /// </summary>
        public CouponGradeEnum CouponGrade { get { return _couponGrade; } set { Set(() => CouponGrade, ref _couponGrade, value); } }

        /// <summary>
        /// Nullable so that "not entered" can be told apart from 0.
        /// </summary>
        private double? _reducedAmt;
        /// <summary>
        /// 满多少元
        /// </summary>
        public double? ReducedAmt { get { return _reducedAmt; } set { Set(() => ReducedAmt, ref _reducedAmt, value); } }

        private double? _discountedAmt;
        /// <summary>
        /// 减多少元
        /// </summary>
        public double? DiscountedAmt { get { return _discountedAmt; } set { Set(() => DiscountedAmt, ref _discountedAmt, value); } }

        private double? _discounted;
        /// <summary>
        /// 折扣
        /// </summary>
        public double? Discounted { get { return _discounted; } set { Set(() => Discounted, ref _discounted, value); } }

        private double? _discountedMaxAmt;
        /// <summary>
        /// 最大优惠金额
        /// </summary>
        public double? DiscountedMaxAmt { get { return _discountedMaxAmt; } set { Set(() => DiscountedMaxAmt, ref _discountedMaxAmt, value); } }

        private double? _fullGiveAmt;
        /// <summary>
        /// 满多少元赠
        /// </summary>
        public double? FullGiveAmt { get { return _fullGiveAmt; } set { Set(() => FullGiveAmt, ref _fullGiveAmt, value); } }

        private double? _cost;
        /// <summary>
        /// 成本
        /// </summary>
        public double? Cost { get { return _cost; } set { Set(() => Cost, ref _cost, value); } }

        /// <summary>
        /// Counts are whole numbers, unlike the money fields above them.
        /// </summary>
        private int? _count;
        /// <summary>
        /// 满多少件
        /// </summary>
        public int? Count { get { return _count; } set { Set(() => Count, ref _count, value); } }

        private int? _times;
        /// <summary>
        /// 最多赠几次
        /// </summary>
        public int? Times { get { return _times; } set { Set(() => Times, ref _times, value); } }

        private string _giftDesc;
        /// <summary>
        /// 赠品说明
        /// </summary>
        public string GiftDesc { get { return _giftDesc; } set { Set(() => GiftDesc, ref _giftDesc, value); } }

        /// <summary>
        /// Assigning a new list raises notification, but adding to or removing from the same List
        /// does not.
        /// </summary>
        private List<ShowProdModel> _giftList;
        /// <summary>
        /// 选中的赠品
        /// </summary>
        public List<ShowProdModel> GiftList { get { return _giftList; } set { Set(() => GiftList, ref _giftList, value); } }
    }
}

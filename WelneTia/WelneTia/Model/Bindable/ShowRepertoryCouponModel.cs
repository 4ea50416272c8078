/*
 * Backs a form for a stock coupon: how long it can be received, whether it stays valid for a
 * number of days or between two dates, its total stock and the per-store limit. The parameterless
 * constructor starts a new coupon with the first "couponDateType" entry selected. The other
 * constructor copies the fields of an R227003GetRepertoryCoupon response and derives the received
 * count. SelectedValidDateFormat drives ValidDateFormatIsDay, which decides whether valid dates
 * are loaded and whether GetSenderModel checks the day count or the date range. GetSenderModel
 * throws an Exception carrying the first failed rule's message, or returns this same instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using WelneTia.Logic.ApiClient;
using QuavoTor.Global.Extension;
using QuavoTor.Logic.Manager;
using QuavoTor.Model;

namespace WelneTia.Model.Bindable
{
    /// <summary>
    /// 优惠券信息
    /// </summary>
    public class ShowRepertoryCouponModel : BaseModel
    {
        /// <summary>
        /// The response passed to the loading constructor; it is only read there.
        /// </summary>
        private R227003GetRepertoryCoupon RepertoryCoupon;

        public ShowRepertoryCouponModel()
        {
            ValidDateFormatList = BaseManager.GetLocalCommonDict("couponDateType");
            // On an empty list FirstOrDefault gives a pair with a null key, so
            // ValidDateFormatIsDay becomes false and the form starts in date-range mode.
            SelectedValidDateFormat = ValidDateFormatList.FirstOrDefault();
        }

        public ShowRepertoryCouponModel(R227003GetRepertoryCoupon result)
        {
            RepertoryCoupon = result;
            ValidDateFormatList = BaseManager.GetLocalCommonDict("couponDateType");

            // Must run before the valid-date check below, because that check reads
            // ValidDateFormatIsDay, which this assignment sets. A type with no matching key
            // selects a null-key pair and so date-range mode.
            SelectedValidDateFormat = ValidDateFormatList.FirstOrDefault(p => p.Key == RepertoryCoupon.CouponValidDateType);

            DateTime now;
            // A date that fails to parse leaves the field at its initial DateTime.Now.
            if (DateTime.TryParse(RepertoryCoupon.StartDate, out now))
            {
                ReceiveStartDate = now;
            }
            if (DateTime.TryParse(RepertoryCoupon.EndDate, out now))
            {
                ReceiveEndDate = now;
            }
            if (!ValidDateFormatIsDay)  //如果按指定日期则设置日期
            {
                if (DateTime.TryParse(RepertoryCoupon.CouponStartDate, out now))
                {
                    ValidStartDate = now;
                }
                if (DateTime.TryParse(RepertoryCoupon.CouponEndDate, out now))
                {
                    ValidEndDate = now;
                }
            }
            // Copied in both modes, so a date-range coupon still keeps the day count from the
            // response.
            ValidDays = RepertoryCoupon.CouponValidDays;
            AvailableCount = RepertoryCoupon.CouponTotalNum;//总发行量
            StoreLimitCount = RepertoryCoupon.StoreReceiveNum;
            RemnantCount = RepertoryCoupon.CouponRemnantInventoryNum.ToString();//剩余库存量

            int total, remnant;
            // The received count is total minus remaining: a total of "100" and a remainder of
            // "30" give "70". If either fails to parse, ReceiveCount stays null.
            if (int.TryParse(RepertoryCoupon.CouponTotalNum, out total)
                && int.TryParse(RepertoryCoupon.CouponRemnantInventoryNum, out remnant))
            {
                ReceiveCount = (total - remnant).ToString();//已领取量
            }
        }
        /// <summary>
        /// 优惠券名称
        /// </summary>
        public string CouponName { get; set; }
        /// <summary>
        /// 优惠券 (传入)
        /// </summary>
        public string CouponId { get; set; }

        private List<KeyValuePair<string, string>> _validDateFormatList;
        public List<KeyValuePair<string, string>> ValidDateFormatList
        {
            get { return _validDateFormatList; }
            set { Set(() => ValidDateFormatList, ref _validDateFormatList, value); }
        }

        /// <summary>
        /// The receive dates start at the current time, and their getters return the stored value
        /// passed through ToyyyyMMdd, so the comparisons in GetSenderModel use that form.
        /// </summary>
        private DateTime? _receiveStartDate = DateTime.Now;
        public DateTime? ReceiveStartDate
        {
            get { return _receiveStartDate.Value.ToyyyyMMdd(); }
            set { Set(() => ReceiveStartDate, ref _receiveStartDate, value); }
        }

        private DateTime? _receiveEndDate = DateTime.Now;
        public DateTime? ReceiveEndDate
        {
            get { return _receiveEndDate.Value.ToyyyyMMdd(); }
            set { Set(() => ReceiveEndDate, ref _receiveEndDate, value); }
        }

        private DateTime? _validStartDate = DateTime.Now;
        public DateTime? ValidStartDate
        {
            get { return _validStartDate; }
            set { Set(() => ValidStartDate, ref _validStartDate, value); }
        }

        private DateTime? _validEndDate = DateTime.Now;
        public DateTime? ValidEndDate
        {
            get { return _validEndDate; }
            set { Set(() => ValidEndDate, ref _validEndDate, value); }
        }

        private KeyValuePair<string, string> _selectedValidDateFormat;
        public KeyValuePair<string, string> SelectedValidDateFormat
        {
            get { return _selectedValidDateFormat; }
            set
            {
                Set(() => SelectedValidDateFormat, ref _selectedValidDateFormat, value);
                // Key "0" selects the day-count mode; any other key, including null, selects the
                // date range.
                ValidDateFormatIsDay = _selectedValidDateFormat.Key == "0";
            }
        }

        private bool _validDateFormatIsDay;
        public bool ValidDateFormatIsDay
        {
            get { return _validDateFormatIsDay; }
            set { Set(() => ValidDateFormatIsDay, ref _validDateFormatIsDay, value); }
        }

        private string _validDays;
        public string ValidDays
        {
            get { return _validDays; }
            set { Set(() => ValidDays, ref _validDays, value); }
        }

        private string _availableCount;//总张数
        [Required]
        public string AvailableCount
        {
            get { return _availableCount; }
            set { Set(() => AvailableCount, ref _availableCount, value); }
        }

        private string _storeLimitCount;
        public string StoreLimitCount
        {
            get { return _storeLimitCount; }
            set { Set(() => StoreLimitCount, ref _storeLimitCount, value); }
        }

        private string _remnantCount;
        public string RemnantCount
        {
            get { return _remnantCount; }
            set { Set(() => RemnantCount, ref _remnantCount, value); }
        }

        private string _receiveCount;
        public string ReceiveCount
        {
            get { return _receiveCount; }
            set { Set(() => ReceiveCount, ref _receiveCount, value); }
        }

        /// <summary>
        /// Computed on each read from ReceiveCount and RemnantCount, so "70" and "30" fill the two
        /// placeholders; it has no backing field or setter of its own.
        /// </summary>
        public string InventoryInfo
        {
            get { return string.Format("已领取{0}张，剩余{1}张", ReceiveCount, RemnantCount); }
        }

        /// <summary>
        /// Rules are checked in order, and the first failure throws. The receive start must not be
        /// before today (today passes) nor after the receive end (equal passes). Then comes either
        /// a day count above 0 ("0" fails, "7" passes) or a valid range starting today or later and
        /// not ending before it. Stock and store limit must be integers above 0. Nothing is copied,
        /// so the caller gets this instance.
        /// </summary>
        public ShowRepertoryCouponModel GetSenderModel()
        {
            if (ReceiveStartDate == null || ReceiveStartDate == null)
            {
                throw new Exception("优惠券领取时间不能为空");
            }
            if (ReceiveStartDate.Value.CompareTo(DateTime.Now.ToyyyyMMdd()) < 0)
            {
                throw new Exception("优惠券领取开始时间只能为今天之后");
            }
            if (ReceiveStartDate.Value.CompareTo(ReceiveEndDate.Value) > 0)
            {
                throw new Exception("优惠券领取开始时间必须早于结束时间");
            }
            int validDays, available, limit;
            // The parsed validDays is used only for this check; ValidDays itself keeps its string
            // value.
            if (ValidDateFormatIsDay && (!int.TryParse(ValidDays, out validDays) || validDays <= 0))
            {
                throw new Exception("有效天数只能为大于0的整数");
            }
            if (!ValidDateFormatIsDay)
            {
                if (ValidStartDate == null || ValidEndDate == null)
                {
                    throw new Exception("有效期限不能为空");
                }
                if (ValidStartDate.Value.CompareTo(DateTime.Now.ToyyyyMMdd()) < 0)
                {
                    throw new Exception("有效期限开始时间只能为今天之后");
                }
                if (ValidStartDate.Value.CompareTo(ValidEndDate.Value) > 0)
                {
                    throw new Exception("有效期限开始时间必须早于结束时间");
                }
            }
            // Checked in both modes; a value such as "1.5" or "" fails TryParse and throws.
            if (!int.TryParse(AvailableCount, out available) || available <= 0)
            {
                throw new Exception("库存数量必须大于0的整数");
            }
            if (!int.TryParse(StoreLimitCount, out limit) || limit <= 0)
            {
                throw new Exception("门店限制领取数量必须大于0的整数");
            }
            return this;
        }
    }
}

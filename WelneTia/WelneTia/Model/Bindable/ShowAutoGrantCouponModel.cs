/*
 * Holds the editable settings of an automatic coupon grant for a bound view. These are either a
 * number of valid days or a begin/end date range, plus a total count. The parameterless
 * constructor starts an enabled, empty form with the first "couponDateType" dictionary entry
 * selected, while the other constructor loads an existing AutoMateConfig as a disabled form.
 * Choosing a date type through SelectedDateType switches IsValidDays, which decides which fields
 * CheckValue validates. The BeginDate and EndDate setters keep the range ordered by pulling the
 * other end along.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelneTia.Model.Contract;
using QuavoTor.Logic.Manager;

namespace WelneTia.Model.Bindable
{
    public class ShowAutoGrantCouponModel : QuavoTor.Model.BaseModel
    {
        /// <summary>
        /// The config passed to the loading constructor; it stays null when the parameterless
        /// constructor is used or info was null.
        /// </summary>
        public AutoMateConfig AutoGrant;

        public ShowAutoGrantCouponModel()
        {
            IsEnable = true;

            List<KeyValuePair<string, string>> dateTypeList = BaseManager.GetLocalCommonDict("couponDateType");
            // With an empty dictionary nothing is selected, so SelectedDateType keeps a default
            // pair with a null key and IsValidDays stays false, leaving the form in date-range
            // mode.
            if (dateTypeList.Count > 0)
            {
                KeyValuePair<string, string> keyValue = dateTypeList.First();
                Set(() => DateTypeList, ref _dateTypeList, dateTypeList);
                // Assigned through the property rather than Set so that its setter also updates
                // IsValidDays.
                SelectedDateType = keyValue;
            }
        }

        public ShowAutoGrantCouponModel(AutoMateConfig info)
        {
            // An exception from any step, such as Convert.ToDateTime on an unparsable date string,
            // stops loading there; fields set before it keep their values and the rest keep their
            // defaults.
            try
            {
                IsEnable = false;
                if (info == null)
                {
                    return;
                }
                AutoGrant = info;
                List<KeyValuePair<string, string>> dateTypeList = BaseManager.GetLocalCommonDict("couponDateType");
                // Matches the dictionary key against expiryDateType as text, so a type of 1
                // selects the entry keyed "1".
                KeyValuePair<string, string>? keyValue =
                    dateTypeList == null ?
                    default(KeyValuePair<string, string>?) :
                    dateTypeList.FirstOrDefault(kv => kv.Key == info.expiryDateType.ToString());
                Set(() => DateTypeList, ref _dateTypeList, dateTypeList);
                // When no entry matches, FirstOrDefault yields a default pair that still converts
                // to a non-null value, so a null-key pair is selected; keyValue is null only when
                // the dictionary itself is null.
                if (keyValue.HasValue)
                {
                    SelectedDateType = keyValue.Value;
                }
                // Expiry type 0 loads only ValidDays; any other value loads only the date range.
                if (info.expiryDateType == 0)//天数
                {
                    Set(() => ValidDays, ref _validDays, info.validDays.ToString());
                }
                else//有效期
                {
                    // Written through Set rather than the properties, so the ordering rule in the
                    // BeginDate and EndDate setters is not applied to loaded dates.
                    Set(() => BeginDate, ref _beginDate, Convert.ToDateTime(info.beginDate));
                    Set(() => EndDate, ref _endDate, Convert.ToDateTime(info.endDate));
                }
                Set(() => TotalCount, ref _totalCount, info.totalCount.ToString());
            }
            catch (Exception)
            {
            }
        }

        private bool _isEnable;
        public bool IsEnable
        {
            get { return _isEnable; }
            set { Set(() => IsEnable, ref _isEnable, value); }
        }
        /// <summary>
        /// 优惠券
        /// </summary>
        public string CouponName { get; set; }

        private bool _isValidDays;
        public bool IsValidDays
        {
            get { return _isValidDays; }
            set { Set(() => IsValidDays, ref _isValidDays, value); }
        }

        private List<KeyValuePair<string, string>> _dateTypeList;
        public List<KeyValuePair<string, string>> DateTypeList
        {
            get { return _dateTypeList; }
            set { Set(() => DateTypeList, ref _dateTypeList, value); }
        }

        private KeyValuePair<string, string> _selectedDateType;
        public KeyValuePair<string, string> SelectedDateType
        {
            get { return _selectedDateType; }
            set
            {
                Set(() => SelectedDateType, ref _selectedDateType, value);
                // Key "0" means valid-days mode; every other key, including a null key, means
                // date-range mode.
                IsValidDays = value.Key == "0";
            }
        }

        private DateTime? _beginDate;
        /// <summary>
        /// 开始日期
        /// </summary>
        public DateTime? BeginDate
        {
            get { return _beginDate; }
            set
            {
                // A begin later than EndDate moves EndDate to it first: with the end at day 5 and
                // the begin set to day 10, both end up at day 10. A null on either side skips the
                // check.
                if (value != null && EndDate != null)
                {
                    if (value.Value.CompareTo(EndDate) > 0)
                    {
                        Set(() => EndDate, ref _endDate, value);
                    }
                }
                Set(() => BeginDate, ref _beginDate, value);
            }
        }

        private DateTime? _endDate;
        /// <summary>
        /// 结束日期
        /// </summary>
        public DateTime? EndDate
        {
            get { return _endDate; }
            set
            {
                // Mirror of the BeginDate rule: an end earlier than BeginDate drags BeginDate back
                // to the same value.
                if (value != null && BeginDate != null)
                {
                    if (value.Value.CompareTo(BeginDate) < 0)
                    {
                        Set(() => BeginDate, ref _beginDate, value);
                    }
                }
                Set(() => EndDate, ref _endDate, value);
            }
        }

        private string _validDays;
        /// <summary>
        /// 有效天数
        /// </summary>
        public string ValidDays
        {
            get { return _validDays; }
            set { Set(() => ValidDays, ref _validDays, value); }
        }

        private string _totalCount;
        /// <summary>
        /// 发行总量
        /// </summary>
        public string TotalCount
        {
            get { return _totalCount; }
            set { Set(() => TotalCount, ref _totalCount, value); }
        }

        private bool _grantCondition = true;
        /// <summary>
        /// 发放条件
        /// </summary>
        public bool GrantCondition
        {
            get { return _grantCondition; }
            set { Set(() => GrantCondition, ref _grantCondition, value); }
        }

        private string _errorMsg;
        public string ErrorMsg
        {
            get { return _errorMsg; }
            set { Set(() => ErrorMsg, ref _errorMsg, value); }
        }

        /// <summary>
        /// Returns false and sets ErrorMsg for the failed check, but leaves ErrorMsg as it was on
        /// success. In days mode "" fails the integer check while "-3" passes. In date mode only
        /// presence is checked, since the setters already keep the order. TotalCount is not
        /// checked.
        /// </summary>
        public bool CheckValue()
        {
            bool result = true;
            if (IsValidDays)
            {
                int day = 0;
                if (ValidDays == null)
                {
                    ErrorMsg = "有效天数不能为空";
                    result = false;
                }
                else if (!int.TryParse(ValidDays, out day))
                {
                    ErrorMsg = "有效天数只能为整数";
                    result = false;
                }
            }
            else if (BeginDate == null || EndDate == null)
            {
                ErrorMsg = "开始和结束日期不能为空";
                result = false;
            }
            return result;
        }
    }
}

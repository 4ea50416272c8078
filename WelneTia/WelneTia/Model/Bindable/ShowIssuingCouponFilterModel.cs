/*
 * Holds the conditions for issuing coupons: which coupon templates, a validity range, who receives
 * them (by customer ID or phone), a receiver role and how many each gets. Every setter stores into
 * its backing field through the base Set call, which is passed the property as an expression.
 */
using System;
using System.Collections.Generic;
using QuavoTor.Model;

namespace WelneTia.Model.Bindable
{
    /// <summary>
    /// 发券条件：券、有效期、接收人与数量
    /// </summary>
    public class ShowIssuingCouponFilterModel : BaseModel
    {
        private List<string> _couponIds;
        /// <summary>
        /// 券模板ID
        /// </summary>
        public List<string> CouponIds { get { return _couponIds; } set { Set(() => CouponIds, ref _couponIds, value); } }

        private DateTime? _startDate;
        /// <summary>
        /// Nullable, so null means no date has been picked for that bound.
        /// </summary>
        public DateTime? StartDate { get { return _startDate; } set { Set(() => StartDate, ref _startDate, value); } }

        private DateTime? _endDate;
        public DateTime? EndDate { get { return _endDate; } set { Set(() => EndDate, ref _endDate, value); } }

        private List<string> _customerIds;
        /// <summary>
        /// 接收人ID
        /// </summary>
        public List<string> CustomerIds { get { return _customerIds; } set { Set(() => CustomerIds, ref _customerIds, value); } }

        private List<string> _phones;
        /// <summary>
        /// 接收人手机号
        /// </summary>
        public List<string> Phones { get { return _phones; } set { Set(() => Phones, ref _phones, value); } }

        /// <summary>
        /// Defaults to 0 until something assigns it.
        /// </summary>
        private int _sendRole;
        /// <summary>
        /// 接收人角色
        /// </summary>
        public int SendRole { get { return _sendRole; } set { Set(() => SendRole, ref _sendRole, value); } }

        /// <summary>
        /// Kept as the entered text rather than a number; nothing in this class parses it.
        /// </summary>
        private string _issueNum;
        /// <summary>
        /// 每人发放数量
        /// </summary>
        public string IssueNum { get { return _issueNum; } set { Set(() => IssueNum, ref _issueNum, value); } }
    }
}

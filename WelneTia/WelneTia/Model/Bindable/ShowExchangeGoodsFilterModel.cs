/*
 * Holds the filter for an exchange-goods query: paging values, several name and account texts, a
 * status chosen from a local dictionary, and two nullable date ranges for confirmation and
 * submission. The constructor loads the status list and preselects its first entry, and every
 * property raises change notification through Set. Each date pair keeps itself ordered: moving one
 * end past the other drags the other end along, while the two pairs never affect each other.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelneTia.Model.Contract;
using QuavoTor.Logic.Manager;
using QuavoTor.Model;
using System.Linq.Expressions;

namespace WelneTia.Model.Bindable
{
    public class ShowExchangeGoodsFilterModel : BaseModel
    {
        public ShowExchangeGoodsFilterModel()
        {
            StatusList = BaseManager.GetLocalCommonDict("ExchangeGoodsStatus");
            // Set writes the backing field directly; an empty status list makes the selection a
            // default pair with null key and value.
            Set(() => SelectedStatus, ref _selectedStatus, StatusList.FirstOrDefault());
        }
        #region 属性数据
        /// <summary>
        /// Paging fields are not initialised here, so PageNo and PageSize read 0 until a caller
        /// sets them, and the string filters start null.
        /// </summary>
        private int _pageNo;
        private int _pageSize;
        private string _salerName;
        private string _salerAccount;
        private string _createUserName;
        private string _createUserAc;
        private string _confirmUserName;
        private string _updateUserName;
        private string _closeUserName;
        private string _code;
        private KeyValuePair<string, string> _selectedStatus;
        private List<KeyValuePair<string, string>> _statusList;
        private DateTime? _confirmStartTime;
        private DateTime? _confirmEndTime;
        private DateTime? _submitStartTime;
        private DateTime? _submitEndTime;

        public int PageNo
        {
            get { return _pageNo; }
            set { Set(() => PageNo, ref _pageNo, value); }
        }
        public int PageSize
        {
            get { return _pageSize; }
            set { Set(() => PageSize, ref _pageSize, value); }
        }

        public string SalerName
        {
            get { return _salerName; }
            set
            {
                Set(() => SalerName, ref _salerName, value);
            }
        }

        public string SalerAccount
        {
            get { return _salerAccount; }
            set
            {
                Set(() => SalerAccount, ref _salerAccount, value);
            }
        }

        public string CreateUserName
        {
            get { return _createUserName; }
            set
            {
                Set(() => CreateUserName, ref _createUserName, value);
            }
        }

        public string CreateUserAc
        {
            get { return _createUserAc; }
            set
            {
                Set(() => CreateUserAc, ref _createUserAc, value);
            }
        }

        public string ConfirmUserName
        {
            get { return _confirmUserName; }
            set
            {
                Set(() => ConfirmUserName, ref _confirmUserName, value);
            }
        }

        public string UpdateUserName
        {
            get { return _updateUserName; }
            set
            {
                Set(() => UpdateUserName, ref _updateUserName, value);
            }
        }

        public string CloseUserName
        {
            get { return _closeUserName; }
            set
            {
                Set(() => CloseUserName, ref _closeUserName, value);
            }
        }

        public string Code
        {
            get { return _code; }
            set
            {
                Set(() => Code, ref _code, value);
            }
        }

        public KeyValuePair<string, string> SelectedStatus
        {
            get { return _selectedStatus; }
            set
            {
                Set(() => SelectedStatus, ref _selectedStatus, value);
            }
        }

        public List<KeyValuePair<string, string>> StatusList
        {
            get { return _statusList; }
            set
            {
                Set(() => StatusList, ref _statusList, value);
            }
        }

        public DateTime? ConfirmStartTime
        {
            get { return _confirmStartTime; }
            set
            {
                // A start later than the current end moves the end to it first, e.g. day 1 to day
                // 3 with new start day 9 becomes day 9 to day 9; the nested end setter compares
                // against the old start, so no loop occurs.
                if (value != null && ConfirmEndTime != null)
                {
                    DateTime d = (DateTime)value;
                    if (d.CompareTo(ConfirmEndTime) > 0)
                    {
                        ConfirmEndTime = value;
                    }
                }
                Set(() => ConfirmStartTime, ref _confirmStartTime, value);
            }
        }
        public DateTime? ConfirmEndTime
        {
            get { return _confirmEndTime; }
            set 
            {
                // An end earlier than the start pulls the start down to it before the end is
                // stored; if either side is null, no adjustment is made.
                if (value != null && ConfirmStartTime != null)
                {
                    DateTime d = (DateTime)value;
                    if (d.CompareTo(ConfirmStartTime) < 0)
                    {
                        ConfirmStartTime = value;
                    }
                }
                Set(() => ConfirmEndTime, ref _confirmEndTime, value); 
            }
        }

        public DateTime? SubmitStartTime
        {
            get { return _submitStartTime; }
            set
            {
                // Same ordering rule as the confirmation range, applied only within the submission
                // pair, e.g. day 1 to day 3 with new start day 5 becomes day 5 to day 5.
                if (value != null && SubmitEndTime != null)
                {
                    DateTime d = (DateTime)value;
                    if (d.CompareTo(SubmitEndTime) > 0)
                    {
                        SubmitEndTime = value;
                    }
                }
                Set(() => SubmitStartTime, ref _submitStartTime, value);
            }
        }

        public DateTime? SubmitEndTime
        {
            get { return _submitEndTime; }
            set 
            {
                // An earlier end pulls SubmitStartTime down, e.g. day 10 to day 12 with new end
                // day 8 gives day 8 to day 8; the inner start setter sees the old end, finds day 8
                // not later than day 12, and stops.
                if (value != null && SubmitStartTime != null)
                {
                    DateTime d = (DateTime)value;
                    if (d.CompareTo(SubmitStartTime) < 0)
                    {
                        SubmitStartTime = value;
                    }
                }
                Set(() => SubmitEndTime, ref _submitEndTime, value); 
            }
        }
        #endregion
    }
}

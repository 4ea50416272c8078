/*
 * Wraps one List987 row for a billing data grid. The constructor stores the row and its sort
 * position, then derives the billing-schedule pair, the invoice label and a combined mailing
 * address from it. These derived values are computed only here, so assigning ShowData later leaves
 * them unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel;
using System.Linq.Expressions;

using GalaSoft.MvvmLight;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;

using QuavoTor.Logic.Manager;
using QuavoTor.Model.Bindable;

using WelneTia.View;
using WelneTia.Model.Contract;
using System.Windows.Controls.Primitives;

namespace WelneTia.Model.Bindable
{
    public class ShowBillingRecordModel : BaseDataGridModel
    {
        string _billingType;
        public List987 _showData;
        KeyValuePair<string, string> _billStatus;
        bool _isSpecialBill;
        string _address;

        public ShowBillingRecordModel(List987 model, int sortIndex)
        {
            this.SortIndex = sortIndex;
            this.ShowData = model;

            var weekStatus = BaseManager.GetCommonDict("billingSchedule");
            // This reads ShowData, so it must follow the assignment above. An unmatched
            // billingSchedule leaves BillStatus as a pair with null Key and Value.
            Set(() => BillStatus, ref _billStatus, weekStatus.FirstOrDefault(p => p.Key == this.ShowData.billingSchedule));

            // Only the exact string "1" counts as special; null, "0" or any other value gives
            // "普票".
            IsSpecialBill = ShowData.billingType == "1";
            BillingType = IsSpecialBill ? "专票" : "普票";


            // For example, area "X" and address "Y" give "X Y". A null part becomes empty, so a
            // missing address still leaves a trailing space.
            Address = string.Format("{0} {1}", model.mailingArea, model.mailingAddress);



        }

        public List987 ShowData
        {
            get { return _showData; }
            set { Set(() => this.ShowData, ref _showData, value); }
        }
        public string BillingType
        {
            get { return _billingType; }
            set { Set(() => this.BillingType, ref _billingType, value); }
        }
        public bool IsSpecialBill
        {
            get { return _isSpecialBill; }
            set { Set(() => this.IsSpecialBill, ref _isSpecialBill, value); }
        }

        public KeyValuePair<string,string> BillStatus
        {
            get { return _billStatus; }
            set { Set(() => this.BillStatus, ref _billStatus, value); }
        }

        public string Address
        {
            get { return _address; }
            set { Set(() => this.Address, ref _address, value); }
        }
    }
}

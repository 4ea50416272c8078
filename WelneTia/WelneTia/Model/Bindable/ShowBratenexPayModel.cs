/*
 * Wraps a record of one of four unrelated types for a data grid. Each constructor fills exactly
 * one record property plus the sort position and leaves the other three null. Bound views must
 * therefore read whichever property matches the constructor that was used.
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

using WelneTia.Logic.ApiClient;
using WelneTia.Logic.Manager;


namespace WelneTia.Model.Bindable
{
    public class ShowBratenexPayModel : BaseDataGridModel
    {
        KeyValuePair<string, string> _orderChannel;
        public R5424StoreOrderBillsDetail OrderDetail { get; set; }
        public R_InOutOrderBill InOutOrderBill { get; set; }
        public R5423StoreOrderBill StoreOrderBill { get; set; }
        public List1022 ShowData { get; set; }
        public ShowBratenexPayModel(List1022 list1022,int sortIndex)
        {
            this.SortIndex = sortIndex;
            this.ShowData = list1022;
        }

        public ShowBratenexPayModel(R_InOutOrderBill inOutOrderBill, int sortIndex)
        {
            this.InOutOrderBill = inOutOrderBill;
            this.SortIndex = sortIndex;
        }

        public ShowBratenexPayModel(R5423StoreOrderBill list5423, int sortIndex)
        {
            this.StoreOrderBill = list5423;
            this.SortIndex = sortIndex;

            // Only this constructor resolves OrderChannel, looking up the record's channel in the
            // local "orderSource_Bratenex" dictionary. The other constructors leave it as a
            // default pair with null Key and Value.
            this.OrderChannel = BaseManager.GetLocalCommonDict("orderSource_Bratenex").FirstOrDefault(p => p.Key == this.StoreOrderBill.channel);
        }

        public ShowBratenexPayModel(R5424StoreOrderBillsDetail r5424StoreOrderBillsDetail, int sortIndex)
        {
            this.OrderDetail = r5424StoreOrderBillsDetail;
            this.SortIndex = sortIndex;
        }

        /// <summary>
        /// Unlike the four auto-properties above, changes to this value go through the inherited
        /// Set helper.
        /// </summary>
        public KeyValuePair<string, string> OrderChannel
        {
            get { return _orderChannel; }
            set { Set(() => this.OrderChannel, ref _orderChannel, value); }
        }
    }
}

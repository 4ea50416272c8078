/*
 * Wraps one List986 row for a data grid. It keeps the row's sort position and resolves its
 * verificationState against the "weekOrderStatus" common dictionary into a key/label pair the grid
 * can bind to.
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

namespace WelneTia.Model.Bindable
{
    public class ShowBillingModel : BaseDataGridModel
    {
        KeyValuePair<string,string> _orderStatus;
        List986 _showData;

        public ShowBillingModel(List986 model,int sortIndex)
        {
            this.SortIndex = sortIndex;
            this.ShowData = model;
            var weekStatus = BaseManager.GetCommonDict("weekOrderStatus");
            // When no dictionary entry matches verificationState, FirstOrDefault yields a pair
            // with null Key and Value, so an unknown state shows as empty instead of throwing.
            Set(() => OrderStatus, ref _orderStatus, weekStatus.FirstOrDefault(p => p.Key == model.verificationState));
        }

        public List986 ShowData
        {
            get { return _showData; }
            set { Set(() => this.ShowData, ref _showData, value); }
        }
        public KeyValuePair<string,string> OrderStatus
        {
            get { return _orderStatus; }
            set { Set(() => this.OrderStatus, ref _orderStatus, value); }
        }
    }
}

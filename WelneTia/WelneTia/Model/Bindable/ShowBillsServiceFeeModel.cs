/*
 * Wraps one List1014 fee row for a data grid, resolving its order status, pay type and water type
 * to dictionary pairs and formatting its charge text in the constructor. The fee's water-type code
 * chooses which dictionary key is shown, whether Type gets a label, and whether the charge is
 * rendered as a percentage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelneTia.Model.Contract;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Bindable;

namespace WelneTia.Model.Bindable
{
    public class ShowBillsServiceFeeModel : BaseDataGridModel
    {
        public List1014 ShowData { get; set; }
        /// <summary>
        /// Starts empty and is only assigned in the final branch of the constructor, so fees with
        /// water type 5 or 6 keep an empty Type.
        /// </summary>
        private string _type = "";
        public string Type
        {
            get { return _type; }
            set
            {
                Set(() => Type, ref _type, value);
            }
        }

        private KeyValuePair<string, string> _waterType;
        public KeyValuePair<string, string> WaterType
        {
            get { return _waterType; }
            set
            {
                Set(() => WaterType, ref _waterType, value);
            }
        }

        string _charge = string.Empty;
        public string Charge
        {
            get { return _charge; }
            set
            {
                Set(() => Charge, ref _charge, value);
            }
        }

        private KeyValuePair<string, string> _orderStatus;
        public KeyValuePair<string, string> OrderStatus
        {
            get { return _orderStatus; }
            set
            {
                Set(() => OrderStatus, ref _orderStatus, value);
            }
        }

        private KeyValuePair<string, string> _payType;
        public KeyValuePair<string, string> PayType
        {
            get { return _payType; }
            set
            {
                Set(() => PayType, ref _payType, value);
            }
        }

        public ShowBillsServiceFeeModel(List1014 fee, int sortIndex)
        {
            this.SortIndex = sortIndex;
            this.ShowData = fee;
            // A code with no matching key leaves a default pair whose Key and Value are null.
            OrderStatus = BaseManager.GetCommonDict("orderStatus").Where(p => p.Key == fee.orderStatus).FirstOrDefault();
            PayType = BaseManager.GetCommonDict("payType").Where(p => p.Key == fee.payType).FirstOrDefault();
            var waterDict = BaseManager.GetCommonDict("waterType");

            // Code 6 maps to dictionary key "2" and code 5 to key "1"; every other code also maps
            // to key "2", after Type is set.
            if (fee.waterType == "6")
            {
                 //交易服务费
                var waterTypeFilter = "2";
                Set(() => WaterType, ref _waterType, waterDict.Where(p => p.Key == waterTypeFilter).FirstOrDefault());
                
            }
            else if (fee.waterType == "5")//进场费
            {
                //进场费
                var waterTypeFilter = "1";
                Set(() => WaterType, ref _waterType, waterDict.Where(p => p.Key == waterTypeFilter).FirstOrDefault());
            }
            else
            {
                // Codes 1 and 3 get the label "数量"; all other codes reaching here, including 2 and
                // 4, get "金额".
                Type = fee.waterType == "1" || fee.waterType == "3" ? "数量" : "金额";
                var waterTypeFilter = "2";
                Set(() => WaterType, ref _waterType, waterDict.Where(p => p.Key == waterTypeFilter).FirstOrDefault());
            }

            double chargeTmp = 0;
            // Codes 2 and 4 hold fractions shown as percentages, e.g. charge "0.05" becomes "5%";
            // other parsed values are reprinted by ToString, and text that does not parse is shown
            // unchanged.
            if (Double.TryParse(fee.charge, out chargeTmp))
            {
                if (fee.waterType == "2" || fee.waterType == "4")
                {
                    Set(() => Charge, ref _charge, string.Format("{0}{1}", chargeTmp * 100, "%"));
                }
                else
                {
                    Set(() => Charge, ref _charge, chargeTmp.ToString());
                }
            }
            else
            {
                Set(() => Charge, ref _charge, fee.charge);
            }
        }
    }
}

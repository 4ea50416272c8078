/*
 * Wraps one List982 record as a bindable grid row and, in the constructor only, turns its
 * waterType code and charges price into display values. Assigning a new ShowData later leaves
 * WaterType, Type, ServiceType and ChargesPrice as they were.
 */
using System.Collections.Generic;
using System.Linq;
using WelneTia.Model.Contract;
using QuavoTor.Logic.Manager;
using QuavoTor.Model.Bindable;

namespace WelneTia.Model.Bindable
{
    public class ShowOrderServiceModel : BaseDataGridModel
    {
        private List982 _showData;

        private KeyValuePair<string, string> _waterType;

        private string _serviceType;

        private string _chargesPrice;
        /// <summary>
        /// Stays empty when waterType is "5", because only the else branch of the constructor
        /// assigns it.
        /// </summary>
        private string _type = "";


        public ShowOrderServiceModel(List982 model, int sortIndex)
        {
            SortIndex = sortIndex;
            ShowData = model;
            // WaterType is picked from this dictionary by key; if no entry has that key,
            // FirstOrDefault yields a pair with null Key and Value.
            var list = BaseManager.GetCommonDict("waterType");
            // Code "5" maps to key "1"; every other code, including null or unknown ones, maps to
            // key "2".
            if(model.waterType=="5")
            {
                var type = "1";
                Set(() => this.WaterType, ref _waterType, list.FirstOrDefault(p => p.Key == type));
            }
            else
            {
                // Codes "1" and "3" are labelled 数量; every other code reaching this branch is
                // labelled 金额.
                Type = model.waterType == "1" || model.waterType == "3" ? "数量" : "金额";
                var type = "2";
                Set(() => this.WaterType, ref _waterType, list.FirstOrDefault(p => p.Key == type));
            }
            Set(() => this.ServiceType, ref _serviceType, "销售业绩");
            double charges = 0;
            // A price that does not parse as a double is shown unchanged, so null or text passes
            // straight through.
            if (double.TryParse(model.chargesPrice, out charges))
            {
                // Codes "2" and "4" hold the price as a fraction: "0.5" becomes 50 and is shown as
                // "50%".
                if (model.waterType == "2" || model.waterType == "4")
                {
                    Set(() => this.ChargesPrice, ref _chargesPrice, $"{charges * 100}{"%"}");
                }
                else
                {
                    Set(() => this.ChargesPrice, ref _chargesPrice, charges.ToString());
                }
            }
            else
            {
                Set(() => this.ChargesPrice, ref _chargesPrice, model.chargesPrice);
            }

        }

        public List982 ShowData
        {
            get { return _showData; }
            set { Set(() => ShowData, ref _showData, value); }
        }

        public string Type
        {
            get { return _type; }
            set { Set(() => Type, ref _type, value); }
        }

        public KeyValuePair<string, string> WaterType
        {
            get { return _waterType; }
            set { Set(() => this.WaterType, ref _waterType, value); }
        }

        public string ServiceType
        {
            get { return _serviceType; }
            set { Set(() => this.ServiceType, ref _serviceType, value); }
        }

        public string ChargesPrice
        {
            get { return _chargesPrice; }
            set { Set(() => this.ChargesPrice, ref _chargesPrice, value); }
        }
    }
}

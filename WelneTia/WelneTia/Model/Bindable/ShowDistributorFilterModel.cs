/*
 * Holds the criteria for a distributor order search: order status, order number, distributor and
 * product names, and an optional date range. Each editable value sits in a private field and is
 * written through the base class's Set helper, which takes a lambda naming the property and a ref
 * to that field. BeginDate and EndDate are read-only strings derived from the nullable dates.
 */
using System;
using System.Collections.Generic;
using QuavoTor.Model;

namespace WelneTia.Model.Bindable
{
    public class ShowDistributorFilterModel : BaseModel
    {
        private KeyValuePair<string,string> _orderStatus;
        private string _orderNo;
        private DateTime? _showBeginDate;
        private DateTime? _showEndDate;

        public KeyValuePair<string, string> OrderStatus
        {
            get { return _orderStatus; }
            set { Set<KeyValuePair<string, string>>(() => OrderStatus, ref _orderStatus, value); }
        }

        public string OrderNo
        {
            get { return _orderNo; }
            set { Set<string>(() => OrderNo, ref _orderNo, value); }
        }

        public string BeginDate
        {
            get
            {
                // An unset start date yields an empty string; a set one is formatted as
                // year-month-day, dropping the time of day.
                if (!(ShowBeginDate.HasValue)) 
                {
                    return string.Empty;
                }
                return string.Format("{0:yyyy-MM-dd}", this.ShowBeginDate);
            }
        }

        public DateTime? ShowBeginDate
        {
            get { return _showBeginDate; }
            set { Set<DateTime?>(() => ShowBeginDate, ref _showBeginDate, value); }
        }

        
        public string EndDate
        {
            get
            {
                // Same rule as BeginDate: empty when unset, otherwise a yyyy-MM-dd string.
                if (!(ShowEndDate.HasValue))
                {
                    return string.Empty;
                }
                return string.Format("{0:yyyy-MM-dd}", this.ShowEndDate);
            }
        }

        public DateTime? ShowEndDate
        {
            get { return _showEndDate; }
            set { Set<DateTime?>(() => ShowEndDate, ref _showEndDate, value); }
        }

        private string _distributorName;
        public string DistributorName
        {
            get { return _distributorName; }
            set { Set<string>(() => DistributorName, ref _distributorName, value); }
        }

        private string _skuName;
        public string SkuName
        {
            get { return _skuName; }
            set { Set<string>(() => SkuName, ref _skuName, value); }
        }
    }
}

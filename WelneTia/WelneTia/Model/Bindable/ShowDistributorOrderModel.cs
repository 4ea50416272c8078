/*
 * Wraps either a distributor restock record or a distributor return record as a grid row, chosen
 * by which constructor is called; the other record property stays null. Both constructors store
 * the order status pair, and each derives one flag from its key at construction.
 */
using System.Collections.Generic;
using WelneTia.Logic.ApiClient;
using WelneTia.Logic.Manager;

namespace WelneTia.Model.Bindable
{
    public class ShowDistributorOrderModel : QuavoTor.Model.Bindable.BaseDataGridModel
    {
        public R_DistributorReturn ReturnData { get; set; }

        public R_DistributorRestock RestockData { get; set; }

        /// <summary>
        /// Restock rows also take a SKU type; UnSend is true only when the status key is "1" and is
        /// not recomputed if OrderStatus changes later.
        /// </summary>
        public ShowDistributorOrderModel(R_DistributorRestock item, KeyValuePair<string,string> orderStatus, KeyValuePair<string, string> skuType)
        {
            RestockData = item;
            OrderStatus = orderStatus;
            SkuType = skuType;
            UnSend = OrderStatus.Key == "1";
        }

        /// <summary>
        /// Return rows leave SkuType at its default pair and UnSend false; UnReturn is true only
        /// for status key "8".
        /// </summary>
        public ShowDistributorOrderModel(R_DistributorReturn item, KeyValuePair<string, string> orderStatus)
        {
            ReturnData = item;
            OrderStatus = orderStatus;
            UnReturn = OrderStatus.Key == "8";
        }

        private KeyValuePair<string,string> _orderStatus;
        public KeyValuePair<string, string> OrderStatus
        {
            get { return _orderStatus; }
            set { Set<KeyValuePair<string, string>>(() => OrderStatus, ref _orderStatus, value); }
        }

        private KeyValuePair<string, string> _skuType;
        public KeyValuePair<string, string> SkuType
        {
            get { return _skuType; }
            set { Set<KeyValuePair<string, string>>(() => SkuType, ref _skuType, value); }
        }

        private bool _unSend;
        public bool UnSend
        {
            get { return _unSend; }
            set { Set<bool>(() => UnSend, ref _unSend, value); }
        }

        private bool _unReturn;
        public bool UnReturn
        {
            get { return _unReturn; }
            set { Set<bool>(() => UnReturn, ref _unReturn, value); }
        }
    }
}

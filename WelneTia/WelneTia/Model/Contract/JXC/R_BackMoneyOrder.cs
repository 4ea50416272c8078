/*
 * Holds rows of BackMoneyData, one per received payment, giving its id, amount, date, mode and
 * type, the business and handler names, comments, and the OfflineOrder and InventorySendOut
 * records linked to it.
 */
namespace WelneTia.Model.Contract.JXC
{

    public class R_BackMoneyOrder
    {
        public BackMoneyData[] rows { get; set; }
    }

    public class OfflineOrder
    {
        public string orderDate { get; set; }
        public string orderNo { get; set; }
        public string storeName { get; set; }
        /// <summary>
        /// Money values in this file (otherTotal, totalMoney, receivedAmount) are doubles, while
        /// ids and SKU counts are ints.
        /// </summary>
        public double otherTotal { get; set; }
    }

    public class InventorySendOut
    {
        /// <summary>
        /// An int, the same type as DeliveryOrder.inventoryOutId.
        /// </summary>
        public int inventoryOutId { get; set; }
        public string businessName { get; set; }
        public string createdTime { get; set; }
        public double totalMoney { get; set; }
        public int totalSkuCount { get; set; }
    }

    public class BackMoneyData
    {
        public string businessName { get; set; }
        public string comments { get; set; }
        public string handlerName { get; set; }
        public OfflineOrder[] orders { get; set; }
        public InventorySendOut[] inventorySendOuts { get; set; }
        public double receivedAmount { get; set; }
        public string receivedPaymentsDate { get; set; }
        public int receivedPaymentsId { get; set; }
        public string receivedPaymentsMode { get; set; }
        public string receivedPaymentsType { get; set; }
    }
}

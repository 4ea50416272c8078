/*
 * Holds rows of DeliveryOrder; each row has a business name, modifier, print and status strings,
 * totals, a receivedPaymentsId, and DeliveryOrderItem lines that give product, barcode, price,
 * quantity and line total.
 */
namespace WelneTia.Model.Contract.JXC
{
    public class R_DeliveryOrder
    {
        public DeliveryOrder[] rows { get; set; }
    }
    public class DeliveryOrderItem
    {
        public double price { get; set; }
        public string prodBarcode { get; set; }
        public string productId { get; set; }
        public string productName { get; set; }
        public int quantity { get; set; }
        /// <summary>
        /// Stored as received; nothing here derives it from price and quantity.
        /// </summary>
        public double total { get; set; }
    }


    public class DeliveryOrder
    {
        public string businessName { get; set; }
        public int inventoryOutId { get; set; }
        public DeliveryOrderItem[] items { get; set; }
        public string modifiedBy { get; set; }
        public string modifiedTime { get; set; }
        public string printStatus { get; set; }
        /// <summary>
        /// An int, the same type as BackMoneyData.receivedPaymentsId.
        /// </summary>
        public int receivedPaymentsId { get; set; }
        public string statusId { get; set; }
        public double totalMoney { get; set; }
        public int totalSkuCount { get; set; }
        public string mobile { get; set; }
    }
}

/*
 * Holds one value-added service charge line for a dealer in a cycle, tied to a store, an order and
 * a SKU. Amounts are mixed: orderItem and receivableMoney are doubles, chargesPrice is a string,
 * and orderItemNum is an int.
 */
namespace WelneTia.Model.Contract
{
    public class List982
    {
        public string ID { get; set; }
        public string serialNumber { get; set; }
        public string dealerName { get; set; }
        public string dealerCode { get; set; }
        public string cycleName { get; set; }
        public string waterType { get; set; }//1->费用扣减 2->PC新零售订单增值服务(订单) 3->门店PC新零售服务(门店) 4->PC+(门店) 5->线下店商城(门店) 6-> ゜POP道具 (门店)
        /// <summary>
        /// Uses the same code table as waterType above.
        /// </summary>
        public string serviceType { get; set; }//1->费用扣减 2->PC新零售订单增值服务(订单) 3->门店PC新零售服务(门店) 4->PC+(门店) 5->线下店商城(门店) 6-> ゜POP道具 (门店)
        public string brandName { get; set; }
        public string storeName { get; set; }//门店名称
        public string storeCode { get; set; }//门店编码
        public string orderId { get; set; }
        public string SKUCode { get; set; }
        public string productName { get; set; }
        /// <summary>
        /// A double, unlike the int orderItemNum beside it.
        /// </summary>
        public double orderItem { get; set; }
        public int orderItemNum { get; set; } //订单增值服务数量
        public string chargesPrice { get; set; } //增值服务单价
        public string created { get; set; }
        public string arrivalDate { get; set; }//签收时间
        public double receivableMoney { get; set; }
    }
}

/*
 * Holds rows of BackInventoryData, each with a code, print time, car seller, print phone and a
 * BackProduct array; each product has a number, name, manufacture and expiry date strings, and a
 * quantity.
 */
namespace WelneTia.Model.Contract.JXC
{

    public class R_BackInventoryOrder
    {
        public BackInventoryData[] rows { get; set; }
    }


    public class BackProduct
    {
        public int no { get; set; }
        public string prodName { get; set; }
        /// <summary>
        /// The price is an int here, while the delivery and payment records hold their money values
        /// as doubles.
        /// </summary>
        public int price { get; set; }
        public string datetimeManufactured { get; set; }
        public string dateExpired { get; set; }
        public int quantity { get; set; }
    }
    public class BackInventoryData
    {
        public int code { get; set; }
        public string printTime { get; set; }
        public string carSaler { get; set; }
        public string printPhone { get; set; }
        public BackProduct[] items { get; set; }


    }
}

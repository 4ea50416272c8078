/*
 * Holds a nickname and a POI name with a tableData array of InventoryTableData rows, each
 * describing stock at a facility and location by product, brand, category, SKU and batch dates.
 */
namespace WelneTia.Model.Contract.JXC
{

    public class R_InventoryList
    {
        public string nickName { get; set; }
        public string poiName { get; set; }
        public InventoryTableData[] tableData { get; set; }
 
    }

    public class InventoryTableData
    {
        /// <summary>
        /// The on-hand total and the available-to-promise total are two separate ints, while every
        /// date in this row is a string.
        /// </summary>
        public int quantity_on_hand_total { get; set; }
        public string cat_name { get; set; }
        public string prod_barcode { get; set; }
        public string brand_name { get; set; }
        public string prod_unit { get; set; }
        public string datetime_manufactured { get; set; }
        public string facility_name { get; set; }
        public int available_to_promise_total { get; set; }
        public string prod_name_zh { get; set; }
        public string location_name { get; set; }
        public string expire_date { get; set; }
        public int inventory_item_id { get; set; }
        public string prod_size { get; set; }
        public string datetime_received { get; set; }
        public string prod_sku { get; set; }
 
    }
}

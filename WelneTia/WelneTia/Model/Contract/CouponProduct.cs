/*
 * Names a product by id, name and SKU, together with an int type and an int quantity.
 */
namespace WelneTia.Model.Contract
{   
    public class CouponProduct
    {
        public string  productId { get; set; }
        public string  productName { get; set; }
        public int  type{ get; set; }

        public int quantity { get; set; }
        public string prodSku { get; set; }
    }

}

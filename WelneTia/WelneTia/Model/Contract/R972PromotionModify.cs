/*
 * Holds a promotion-modify reply: a type, a link description and a remark, plus a List972 array of
 * rows that pair an id and a pricetypeName with its promotion text.
 */
namespace WelneTia.Model.Contract
{
    public class R972PromotionModify
    {
        public string type { get; set; }
        public string linkDesc { get; set; }
        public string remark { get; set; }
        public List972[] list { get; set; }
    }

    public class List972
    {
        public string id { get; set; }
        public string pricetypeName { get; set; }
        public string priceTypePromotion { get; set; }
    }
}

/*
 * Pairs a brand with its promotion text and link id. sort is the sole int; every other field is a
 * string.
 */
namespace WelneTia.Model.Contract
{
    public class PromotionBrand
    {
        public string brandName { get; set; }
        public string linkId { get; set; }
        public string ownerTypeName { get; set; }
        public string promotion { get; set; }
        public string brandCode { get; set; }
        public string updated { get; set; }
        public int sort { get; set; }
    }
}

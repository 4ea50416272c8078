/*
 * Brand7904 and Product7904 are plain data holders: a brand's code, name and picture path, and a
 * product's id, name, URL, SKU, price and two counts.
 */
namespace WelneTia.Logic.ApiClient
{
    public class Brand7904
    {
        public string brandCode { get; set; }
        public string brandName { get; set; }
        public string brandPicPath { get; set; }
    }

    public class Product7904
    {
        public string prodId { get; set; }
        public string prodName { get; set; }
        public string prodUrl { get; set; }
        public string SKU { get; set; }
        public double prodPrice { get; set; }
        public int prodMaxCount { get; set; }
        public int returnCount { get; set; }
    }
}

/*
 * Pairs S_Base with a Conditions988 block of a dealer id and a minimum order amount held as a
 * string; UnitList stands apart from both.
 */
using QuavoTor.Model.Contract;


namespace WelneTia.Model.Contract
{
    public class S988MinOrderAmount : S_Base
    {
        public Conditions988 conditions { get; set; }
    }

    public class Conditions988
    {
        public string dealerId { get; set; }
        public string minOrderAmount { get; set; }
    }
    /// <summary>
    /// One unit of a product: a master flag, name and rate, and its unit, discount, minimum and
    /// maximum prices, every value held as a string.
    /// </summary>
    public class UnitList
    {
        public string isMaster { get; set; }
        public string maxPrice { get; set; }
        public string minPrice { get; set; }
        public string unitDiscountPrice { get; set; }
        public string unitName { get; set; }
        public string unitPrice { get; set; }
        public string unitRate { get; set; }
    }
}

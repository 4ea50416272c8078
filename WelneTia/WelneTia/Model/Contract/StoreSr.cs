/*
 * Links a brand name to a salesperson's name, mobile and type.
 */
namespace WelneTia.Model.Contract
{
    public class StoreSr
    {
        public string brandName { get; set; }
        public string srMobile { get; set; }
        public string srName { get; set; }
        public string srType { get; set; }
    }
}

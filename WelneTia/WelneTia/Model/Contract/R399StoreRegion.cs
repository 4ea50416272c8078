/*
 * Declares two contract types for response 399: an empty Store399, and Region399 carrying a region
 * code and name as strings.
 */
namespace WelneTia.Model.Contract
{
    /// <summary>
    /// 399 柜组（CRM_STORE_BRAND_DEALER）
    /// </summary>
    public class Store399
    {
    }

    /// <summary>
    /// 399 区域（CRM_REGION）
    /// </summary>
    public class Region399
    {
        public string regionCode { get; set; }
        public string regionName { get; set; }
    }
}

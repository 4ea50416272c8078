/*
 * A store as passed to the page by getStores, with name, code and coordinates as strings, plus
 * checked and bound flags that default to false.
 */
namespace WelneTia.Service.CefNotify
{
    public class SFAStore
    {
        /// <summary>
        /// 在地图中是否已被勾选
        /// </summary>
        public bool isChecked { get; set; } = false;
        /// <summary>
        /// 门店是否已经业务绑定
        /// </summary>
        public bool isBinded { get; set; } = false;
        public string? storeName { get; set; }
        public string? storeCode { get; set; }
        public string? storeLon { get; set; }
        public string? storeLat { get; set; }
    }
}

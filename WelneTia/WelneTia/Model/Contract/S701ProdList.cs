/*
 * Product list query with filters, paging and sort, and every field is held as a string.
 */
using QuavoTor.Model.Contract;

namespace WelneTia.Model.Contract
{
    public class S701ProdList : S_Base
    {
        public string attribute { get; set; }

        public string brand { get; set; }

        public string catCode { get; set; }

        public string keyword { get; set; }

        /// <summary>
        /// The price bounds are strings, so nothing here stops a minPrice that is above maxPrice.
        /// </summary>
        public string maxPrice { get; set; }

        public string minPrice { get; set; }

        public string pageNo { get; set; }

        public string pageSize { get; set; }

        public string sort { get; set; }

        public string type { get; set; }

        public string userid { get; set; }
    }
}

/*
 * Product request that pairs product ids and flag strings with an array of Pricetype2 entries.
 */
using QuavoTor.Model.Contract;

namespace WelneTia.Model.Contract
{
    public class S756Prod : S_Base
    {
        public string dealerProdCode { get; set; }

        /// <summary>
        /// 标志新品
        /// </summary>
        /// <value>The is new.</value>
        public string isNew { get; set; }

        /// <summary>
        /// 是否已选中 1，是
        /// </summary>
        public string isSelected { get; set; }

        /// <summary>
        /// Has no initializer, so it stays null until the caller assigns an array.
        /// </summary>
        public Pricetype2[] pricetypeList { get; set; }

        public string prodId { get; set; }

        public string stockStatus { get; set; }

        public string userid { get; set; }
    }
}

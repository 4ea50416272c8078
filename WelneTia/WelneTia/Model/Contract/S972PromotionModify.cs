/*
 * Promotion change request: S972PromotionModify wraps a Conditions972 with dealer, brand,
 * operType, description, remark, sort and a list of PromotionModify entries. Each entry pairs a
 * price type id with a promotions string.
 */
using System.Collections.Generic;
using QuavoTor.Model.Contract;

namespace WelneTia.Model.Contract
{
    public class Conditions972
    {
        /// <summary>
        /// 经销商id
        /// </summary>
        public string dealerId { get; set; }

        public string brandCode { get; set; }

        public string operType { get; set; }

        public string linkDesc { get; set; }

        public string remark { get; set; }

        /// <summary>
        /// Null until the caller assigns a list.
        /// </summary>
        public List<PromotionModify> list { get; set; }
		/// <summary>
		/// A plain int, so it is 0 when not set.
		/// </summary>
		public int sort { get; set; }

	}

	public class PromotionModify
	{
		public string pricetypeId { get; set; }

		public string promotions { get; set; }
	}

    public class S972PromotionModify : S_Base
    {
        public Conditions972 conditions { get; set; }
    }
}

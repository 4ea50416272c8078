/*
 * Result of the activity-detail query returned by W229010GetPromotionActivityDetailApiClient. It
 * holds the activity's header fields, all as strings, plus its product list.
 */
using System.Collections.Generic;

namespace WelneTia.Logic.ApiClient
{
    public class R229010GetPromotionActivityDetail
    {
        public string activityId { get; set; }

        public string activityName { get; set; }

        public string activityNum { get; set; }

        /// <summary>
        /// Reuses Activityprod from the save request, so products read here have the same shape as
        /// those sent when saving.
        /// </summary>
        public List<Activityprod> activityProds { get; set; }

        public string created { get; set; }

        public string createdBy { get; set; }

        public string dealerName { get; set; }

        public string endTime { get; set; }

        /// <summary>
        /// Holds the same state that S229011ModifyPromotionActivityRecycleStatus sets, and it
        /// arrives as a string.
        /// </summary>
        public string isDelete { get; set; }

        public string orderCount { get; set; }

        public string pricetype { get; set; }

        public string sourceDesc { get; set; }

        public string sourceType { get; set; }

        public string startTime { get; set; }

        public string status { get; set; }

        public string storeCount { get; set; }

        public string type { get; set; }

        public string updated { get; set; }

        public string updatedBy { get; set; }
    }
}

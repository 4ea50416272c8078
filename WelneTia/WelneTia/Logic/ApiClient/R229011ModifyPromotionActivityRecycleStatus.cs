/*
 * Result of changing an activity's recycle status: a success flag plus a type string.
 */
namespace WelneTia.Logic.ApiClient
{
    public class R229011ModifyPromotionActivityRecycleStatus
    {
        public bool opResult { get; set; }

        public string type { get; set; }
    }
}

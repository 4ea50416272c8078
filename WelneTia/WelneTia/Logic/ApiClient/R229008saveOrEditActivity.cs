/*
 * Result of saving or editing an activity: a success flag plus a type string.
 */
namespace WelneTia.Logic.ApiClient
{
    public class R229008saveOrEditActivity
    {
        public bool opResult { get; set; }

        public string type { get; set; }
    }
}

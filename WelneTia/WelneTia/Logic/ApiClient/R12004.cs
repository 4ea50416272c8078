/*
 * Result of the 12004 query. pstList holds PostmanInfo entries, each with a string id, mobile and
 * name.
 */
namespace WelneTia.Logic.ApiClient
{
   public class R12004
    {
        public PostmanInfo[] pstList { get; set; }
    }

    public class PostmanInfo
    {
        public string pstId { get; set; }
        public string pstMobile { get; set; }
        public string pstName { get; set; }
    }
}

/*
 * Groups an authority string and qualification text with an array of Quali entries.
 */
using WelneTia.Model.Contract.Share;

namespace WelneTia.Model.Contract
{
    public class R905Quali
    {
        public string authority { get; set; }
        public string qualificationInfo { get; set; }
        public Quali[] qualifications { get; set; }

    }
}

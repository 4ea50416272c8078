/*
 * Notice query request; its paging values, pagesize and respage, are strings held next to treecode
 * and tver.
 */
using QuavoTor.Model.Contract;

namespace WelneTia.Model.Contract
{
    public class S393Notice : S_Base
    {
        public string pagesize { get; set; }
        public string respage { get; set; }

        public string treecode { get; set; }

        public string tver { get; set; }
    }
}

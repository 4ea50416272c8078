/*
 * Channel query request whose constructor creates an empty Condition920, so conditions is not null
 * from the start.
 */
using QuavoTor.Model.Contract;

namespace WelneTia.Model.Contract
{
    public class Condition920
    {
        /// <summary>
        /// 运营商id
        /// </summary>
        public string dealerId { get; set; }

        public string pricetypeName { get; set; }
    }
    public class S920ChannelQuery : S_Base
    {
        public S920ChannelQuery()
        {
            // Lets callers set dealerId and pricetypeName directly without creating conditions
            // first.
            conditions = new Condition920();
        }
        public Condition920 conditions { get; set; }
    }
}

/*
 * Channel delete request: S922ChannelDelete adds nothing of its own and passes ChannelDelete as
 * the type argument of S_Base_With_Conditions.
 */
using QuavoTor.Model.Contract;

namespace WelneTia.Model.Contract
{
    public class ChannelDelete
    {
        /// <summary>
        /// 运营商id
        /// </summary>
        public string dealerId { get; set; }
        /// <summary>
        /// 一个或多个id号用逗号隔开
        /// </summary>
        /// <value>The identifiers.</value>
        public string ids { get; set; }

        /// <summary>
        /// Sent along with the comma-separated ids string.
        /// </summary>
        public string pricetypeName { get; set; }
    }
    public class S922ChannelDelete : S_Base_With_Conditions<ChannelDelete>
    {


    }
}

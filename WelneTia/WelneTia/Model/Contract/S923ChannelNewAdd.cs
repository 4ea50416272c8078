/*
 * Channel add request built the same way: S923ChannelNewAdd passes ChannelNewAdd as the type
 * argument of S_Base_With_Conditions and adds nothing else.
 */
using QuavoTor.Model.Contract;

namespace WelneTia.Model.Contract
{
    public class ChannelNewAdd
    {
        /// <summary>
        /// 服务商id
        /// </summary>
        public string customerId { get; set; }

        /// <summary>
        /// 运营商id
        /// </summary>
        public string dealerId { get; set; }

        public string pricetypeName { get; set; }
    }
    public class S923ChannelNewAdd : S_Base_With_Conditions<ChannelNewAdd>
    {


    }
}

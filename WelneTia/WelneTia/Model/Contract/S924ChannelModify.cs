using QuavoTor.Model.Contract;

namespace WelneTia.Model.Contract
{
    /// <summary>
    /// Edit of one channel by id.
    /// </summary>
    public class ChannelModify
    {
        /// <summary>
        /// 运营商id
        /// </summary>
        public string dealerId { get; set; }
        /// <summary>
        /// 一个id号
        /// </summary>
        public string id { get; set; }

        /// <summary>
        /// New channel name.
        /// </summary>
        public string pricetypeName { get; set; }

        /// <summary>
        /// 默认值要传-1
        /// </summary>
        /// <value>The flag.</value>
        public int flag { get; set; } = -1;
    }
    /// <summary>
    /// Wraps ChannelModify; flag starts at -1 as its comment requires.
    /// </summary>
    public class S924ChannelModify : S_Base_With_Conditions<ChannelModify>
    {


    }
}

/*
 * Current check sheet query: S902QueryCurrentCheckSheet wraps a Conditions902 that holds the
 * customer and dealer ids.
 */
using QuavoTor.Model.Contract;

namespace WelneTia.Model.Contract
{
    public class Conditions902
    {
        /// <summary>
        /// 服务商id
        /// </summary>
        public string customerId { get; set; }
        /// <summary>
        /// 经销商id
        /// </summary>
        public string dealerId { get; set; }
    }
    public class S902QueryCurrentCheckSheet : S_Base
    {
        /// <summary>
        /// Not created by default, so it stays null until it is assigned.
        /// </summary>
        public Conditions902 conditions { get; set; }
    }
}

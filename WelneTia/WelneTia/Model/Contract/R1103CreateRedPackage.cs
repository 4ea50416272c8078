using Newtonsoft.Json;
using QuavoTor.Model.Contract;

namespace WelneTia.Model.Contract
{
    /// <summary>
    /// Response to creating a red envelope. redPackageId identifies the new envelope in the
    /// follow-up calls for picking, checking and reading records.
    /// </summary>
    public class R1103CreateRedPackage : R_Base
    {
        /// <summary>
        /// 服务器返回类型 生成红包返回"1103"
        /// </summary>
        public string type { get; set; }

        /// <summary>
        /// 红包配置ID
        /// </summary>
        public string redPackageId { get; set; }
    }
}

using Newtonsoft.Json;
using QuavoTor.Model.Contract;

namespace WelneTia.Model.Contract
{
    /// <summary>
    /// 保存开票信息--（基础数据）返回
    /// </summary>
    public class R1004BillingApply : S_Base
    {
        /// <summary>
        /// 编码
        /// </summary>
        public string type { get; set; }
        
        /// <summary>
        /// 成功返回空
        /// </summary>
        public string errormsg { get; set; }
    }
}

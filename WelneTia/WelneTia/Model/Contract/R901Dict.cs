/*
 * Base-data dictionary: R901Dict holds BaseDict groups, each a dictType with its own code and
 * value pairs.
 */
using Newtonsoft.Json;

namespace WelneTia.Model.Contract
{
    public class DictValue
    {
        public string code { get; set; }
        public string value { get; set; } 
    }
    public class BaseDict
    {
        // 类型
        public string dictType { get; set; }
        // 值
        public DictValue[] dictValues { get; set; }
    }

    /// <summary>
    /// 查询基础数据
    /// </summary>
    public class R901Dict
    {
        /// <summary>
        /// Nested two levels deep: a group by dictType, then code and value pairs within it.
        /// </summary>
        public BaseDict[] baseDict { get; set; }

        // 类型
        public string type { get; set; }
    }
}

/*
 * Shapes the policy response: R302Policy holds get and post arrays of near-identical entries plus
 * an untyped action array. Get.extras is a raw string while Post.extras is a structured Extras
 * object, so the same key has different shapes in the two lists.
 */
using Newtonsoft.Json;

namespace WelneTia.Model.Contract
{
    /// <summary>
    /// 加载方式配置
    /// </summary>
    public class Extras
    {
        public string amount { get; set; }
        public string dice { get; set; }
        public string netenv { get; set; }
    }

    /// <summary>
    /// 网页
    /// </summary>
    public class Get 
    {
        public string actionid { get; set; }
        /// <summary>
        /// delay, isperiod and period are ints and read 0 when unset.
        /// </summary>
        public int delay { get; set; }
        public string extras { get; set; }
        public string filter { get; set; }
        public int isperiod { get; set; }
        public string pagetype { get; set; }
        public int period { get; set; }
        public string tag { get; set; }
        public string type { get; set; }
    }

    /// <summary>
    /// 应用
    /// </summary>
    public class Post
    {
        public string actionid { get; set; }
        public int delay { get; set; }
        public Extras extras { get; set; }
        public string filter { get; set; }
        public int isperiod { get; set; }
        public string pagetype { get; set; }
        public int period { get; set; }
        public string tag { get; set; }
        public string type { get; set; }
    }

    /// <summary>
    /// 策略
    /// </summary>
    public class R302Policy 
    {
        /// <summary>
        /// Elements have no declared type; check each one before casting.
        /// </summary>
        public object[] action { get; set; }
        public Get[] get { get; set; }
        public Post[] post { get; set; }
        public string type { get; set; }
        public string ver { get; set; }
        public string ws { get; set; }
    }
}

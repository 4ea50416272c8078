namespace WelneTia.Model.Contract
{
    /// <summary>
    /// 升级包信息
    /// </summary>
    public class UpdateInfo
    {
        /// <summary>
        /// 升级包版本号
        /// </summary>
        public string ver { get; set; }

        /// <summary>
        /// 下载到本机的升级程序
        /// </summary>
        public string file { get; set; }
    }
}

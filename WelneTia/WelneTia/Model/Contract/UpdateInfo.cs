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
    }
}

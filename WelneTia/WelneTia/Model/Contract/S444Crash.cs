using QuavoTor.Model.Contract;

namespace WelneTia.Model.Contract
{
    /// <summary>
    /// Crash report that inherits a file payload from S_Base_With_FileBytes along with device and
    /// user details.
    /// </summary>
    public class S444Crash : S_Base_With_FileBytes
    {

        /// <summary>
        /// 手机生产厂商
        /// </summary>
        public string manufacturer { get; set; }

        /// <summary>
        /// 手机型号
        /// </summary>
        public string phonetype { get; set; }

        /// <summary>
        /// 操作系统版本号
        /// </summary>
        public string osver { get; set; }

        /// <summary>
        /// app版本
        /// </summary>
        public string appver { get; set; }

        /// <summary>
        /// 如果登录了，用户ID
        /// </summary>
        public string userid { get; set; }

        /// <summary>
        /// 如果登录了，用户名
        /// </summary>
        public string username { get; set; }

        /// <summary>
        /// 软件项目名称
        /// </summary>
        public string project { get; set; }

        /// <summary>
        /// Upload file reference sent alongside the inherited file bytes.
        /// </summary>
        public string uploadFile { get; set; }
    }
}

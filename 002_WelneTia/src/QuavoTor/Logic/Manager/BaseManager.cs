using System.Collections.Generic;

namespace QuavoTor.Logic.Manager
{
    /// <summary>
    /// 运行期共享数据：服务地址、登录用户、角色标记、字典
    /// </summary>
    public static partial class BaseManager
    {
        #region 服务地址
        public static string Url_Query { get; set; }
        public static string Url_Login { get; set; }
        public static string Url_Upload { get; set; }
        public static string Url_MicroService { get; set; }
        public static string Url_HStore { get; set; }

        /// <summary>
        /// 报文密钥的盐值：HOST 模式为空，NAVI 模式取导航应答
        /// </summary>
        public static string NaviSalt { get; set; } = string.Empty;
        #endregion

        #region 登录用户
        public static string Token { get; set; }
        public static string Username { get; set; }
        public static string Password { get; set; }
        public static string UnLoginUsername { get; set; }
        public static string UserRole { get; set; }
        public static string UserPeople { get; set; }
        public static string DealerId { get; set; }
        public static string CustomerId { get; set; }
        public static string CurrentUserStoreName { get; set; }
        public static string DealerTelephone { get; set; }
        public static string MainBrands { get; set; }
        public static string QualificationInfo { get; set; }
        public static string Authority { get; set; }
        #endregion

        #region 角色标记
        public static bool IsDst { get; set; }
        public static bool IsVtc { get; set; }
        public static bool IsWarehouse { get; set; }
        public static bool IsBRATENEX { get; set; }
        public static bool IsHasVoucher { get; set; }
        public static bool IsPlatformDealer { get; set; }
        public static bool CheckQualipassed { get; set; }
        public static bool HasWebDevTools { get; set; }
        #endregion

        /// <summary>
        /// 接口错误码与说明
        /// </summary>
        public static Dictionary<string, string> ErrorCodes { get; set; } = new Dictionary<string, string>();
    }
}

namespace QuavoTor.Resource.strings
{
    /// <summary>
    /// 界面文字
    /// </summary>
    public class R
    {
        public static string action_failed => "操作失败，请稍后重试";
        public static string net_failure => "网络连接失败，请检查网络";
        public static string error_unkown => "未知错误";
        public static string appStart_failed => "程序初始化失败，请重新登录";
        public static string update_tips => "发现新版本 {0}，是否立即更新？";
        public static string pwd_weak => "您的密码过于简单，请尽快修改密码";
    }

    /// <summary>
    /// 界面文字，供绑定使用
    /// </summary>
    public class ResManager : R
    {
    }
}

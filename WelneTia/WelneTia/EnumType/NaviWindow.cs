namespace WelneTia.EnumType
{
    /// <summary>
    /// 窗口导航名：取名字即窗口类名（WindowNaviService 按名字创建窗口）
    /// </summary>
    public enum NaviWindow
    {
        LoginWindow,
        HomeWindow
    }
}

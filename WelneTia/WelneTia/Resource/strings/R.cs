namespace WelneTia.Resource.strings
{
    /// <summary>
    /// 界面文字（与 QuavoTor 共用）
    /// </summary>
    public class R : QuavoTor.Resource.strings.R
    {
    }
}

/*
 * Dialog kinds numbered 0 to 4, pairing OK or OK/Cancel with NoClose variants.
 */
namespace QuavoTor.Service.Diaglog
{
    /// <summary>
    /// 表示要显示的对话框的类型
    /// </summary>
    public enum DialogType
    {
        None = 0,
        OK = 1,
        OK_NoClose = 2,
        OkCancle = 3,
        OKCancle_NoClose = 4
    }
}

/*
 * Dialog outcomes whose numbers equal WPF MessageBoxResult values, so casting between the two
 * keeps the meaning.
 */
using System.Management;

namespace QuavoTor.Common.Utility
{
    /// <summary>
    /// 代表查找到结果
    /// </summary>
    public enum MessageResult
    {
        None,
        OK = 1,
        Cancel = 2,
        Yes = 6,
        No = 7
    }
}

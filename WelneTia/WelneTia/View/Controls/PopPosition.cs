/*
 * Enumerates four Pop position values: left-to-right, right-to-left, top-to-bottom and
 * bottom-to-top.
 */
using System.Windows.Controls;

namespace WelneTia.View.Controls
{
    /// <summary>
    /// Pop位置
    /// </summary>
    public enum PopPosition
    {
        LeftToRight,
        RightToLeft,
        TopToBottom,
        BottomToTop
    }
}

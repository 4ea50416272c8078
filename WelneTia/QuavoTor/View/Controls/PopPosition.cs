/*
 * Directions a popup slides in, with LeftToRight as 0 and so the default.
 */
using System.Windows.Controls;

namespace QuavoTor.View.Controls
{
    /// <summary>
    /// 弹出过程
    /// </summary>
    public enum PopPosition
    {
        LeftToRight = 0,
        RightToLeft = 1,
        TopToBottom = 2,
        BottomToTop = 3
    }
}

/*
 * Shared brushes for code-side colours. Each brush is created once in a static field initializer
 * and frozen before it is exposed.
 */
using System.Windows.Media;

namespace QuavoTor.View
{
    /// <summary>
    /// 代码里用到的界面颜色（已冻结，可跨线程、可作依赖属性默认值）
    /// </summary>
    public static class XamlResource
    {
        /// <summary>
        /// 普通文字，中灰
        /// </summary>
        public static readonly Brush color_text_normal_medium = Freeze(new SolidColorBrush(Color.FromRgb(0x66, 0x66, 0x66)));

        /// <summary>
        /// 强调文字
        /// </summary>
        public static readonly Brush color_text_accent_medium = Freeze(new SolidColorBrush(Color.FromRgb(0x1E, 0x90, 0xFF)));

        private static Brush Freeze(Brush brush)
        {
            // A frozen brush cannot be changed, so any later attempt to modify one of these
            // throws.
            brush.Freeze();
            return brush;
        }
    }
}

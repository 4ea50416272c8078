/*
 * A Button that carries an ImageSource in ImgUrl, default null, which the class itself never
 * reads.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace QuavoTor.View.Controls
{
    /// <summary>
    ///     带有图片资源的ContentControl
    /// </summary>
    public class LeftImgBtnControl : Button
    {
        /// <summary>
        /// Registered as attached, so ImgUrl can also be set on other elements, while the wrapper
        /// below reads it on this button.
        /// </summary>
        public static readonly DependencyProperty ImgUrlProperty = DependencyProperty.RegisterAttached(
            "ImgUrl", typeof (ImageSource), typeof (LeftImgBtnControl), new FrameworkPropertyMetadata());

        public ImageSource ImgUrl
        {
            get { return (ImageSource) GetValue(ImgUrlProperty); }
            set { SetValue(ImgUrlProperty, value); }
        }
    }
}

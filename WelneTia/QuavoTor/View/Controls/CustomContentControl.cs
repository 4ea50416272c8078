/*
 * A content control with a title, whose text, brush, width, font size and alignment, plus an
 * orientation, are dependency properties that a template can bind to. The constructor stretches
 * the control horizontally and starts the title brush from the control's own Foreground.
 */
using System.Windows;
using System.Windows.Controls;

namespace QuavoTor.View.Controls
{
    public class CustomContentControl : ContentControl
    {
        /// <summary>
        /// String forms of three property names, the same names that are passed to Register below.
        /// </summary>
        public const string OrientationPropertyName = "Orientation";
        public const string TitleForegroundPropertyName = "TitleForeground";
        public const string TitlePropertyName = "Title";

        public CustomContentControl()
        {
            HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            HorizontalContentAlignment = HorizontalAlignment.Stretch;
            // As a local value this overrides the TitleForegroundProperty default for every
            // instance, and it holds the brush Foreground has at construction, so later Foreground
            // changes are not followed.
            TitleForeground = Foreground;
        }

        /// <summary>
        /// The default is Orientation.Horizontal, the enum's zero value.
        /// </summary>
        public static readonly DependencyProperty OrientationProperty = DependencyProperty.Register(
            "Orientation", typeof (Orientation), typeof (CustomContentControl), new PropertyMetadata(default(Orientation)));

        public Orientation Orientation
        {
            get { return (Orientation) GetValue(OrientationProperty); }
            set { SetValue(OrientationProperty, value); }
        }

        public static readonly DependencyProperty TitleForegroundProperty = DependencyProperty.Register(
            "TitleForeground", typeof (System.Windows.Media.Brush), typeof (CustomContentControl),
            new PropertyMetadata(XamlResource.color_text_normal_medium));

        /// <summary>
        /// Metadata with no default leaves Title null until it is set.
        /// </summary>
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(
            "Title", typeof (string), typeof (CustomContentControl), new PropertyMetadata());


        /// <summary>
        /// NaN is WPF's Auto size, so the title fits its content unless a width is given.
        /// </summary>
        public static readonly DependencyProperty TitleWidthProperty = DependencyProperty.Register(
            "TitleWidth", typeof (double), typeof (CustomContentControl), new PropertyMetadata(double.NaN));

        /// <summary>
        /// The default must be a double literal; an int 12 would not match the registered type and
        /// Register would throw.
        /// </summary>
        public static readonly DependencyProperty TitleFontSizeProperty = DependencyProperty.Register(
            "TitleFontSize", typeof (double), typeof (CustomContentControl), new PropertyMetadata(12.0));

        /// <summary>
        /// By default the title is right-aligned and vertically centred unless a caller sets these.
        /// </summary>
        public static readonly DependencyProperty TitleHorizontalAlignmentProperty = DependencyProperty.Register(
            "TitleHorizontalAlignment", typeof(HorizontalAlignment), typeof(CustomContentControl), new PropertyMetadata(HorizontalAlignment.Right));

        public static readonly DependencyProperty TitleVerticalAlignmentProperty = DependencyProperty.Register(
            "TitleVerticalAlignment", typeof(VerticalAlignment), typeof(CustomContentControl), new PropertyMetadata(VerticalAlignment.Center));

        

        public string Title
        {
            get { return (string) GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public System.Windows.Media.Brush TitleForeground
        {
            get { return (System.Windows.Media.Brush) GetValue(TitleForegroundProperty); }
            set { SetValue(TitleForegroundProperty, value); }
        }

        public double TitleWidth
        {
            get { return (double) GetValue(TitleWidthProperty); }
            set { SetValue(TitleWidthProperty, value); }
        }

        public double TitleFontSize
        {
            get { return (double) GetValue(TitleFontSizeProperty); }
            set { SetValue(TitleFontSizeProperty, value); }
        }

        public HorizontalAlignment TitleHorizontalAlignment
        {
            get { return (HorizontalAlignment) GetValue(TitleHorizontalAlignmentProperty); }
            set { SetValue(TitleHorizontalAlignmentProperty, value); }
        }

        public VerticalAlignment TitleVerticalAlignment
        {
            get { return (VerticalAlignment) GetValue(TitleVerticalAlignmentProperty); }
            set { SetValue(TitleVerticalAlignmentProperty, value); }
        }
    }

    /// <summary>
    /// 标题加内容的面板（调用处用这个名字）
    /// </summary>
    public class CustomContentPanel : CustomContentControl
    {
    }
}

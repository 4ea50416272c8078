/*
 * A lookless control that by default stretches to fill its container and holds one UIElement in
 * the PopContent dependency property, which starts as null; the class itself draws nothing, so
 * showing that content is left to its template.
 */
using System.Windows;
using System.Windows.Controls;

namespace QuavoTor.View.Controls
{
    public class CustomPopPanel : Control
    {
        public const string PopContentPropertyName = "PopContent";

        public CustomPopPanel()
        {
            HorizontalAlignment = HorizontalAlignment.Stretch;
            VerticalAlignment = VerticalAlignment.Stretch;
        }

        public UIElement PopContent
        {
            get { return (UIElement) GetValue(PopContentProperty); }
            set { SetValue(PopContentProperty, value); }
        }

        public static readonly DependencyProperty PopContentProperty =
            DependencyProperty.Register(PopContentPropertyName, typeof (UIElement),
                typeof (CustomPopPanel), new PropertyMetadata(null));
    }
}

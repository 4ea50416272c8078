/*
 * A Grid that shows PopContent in a Popup while the mouse is over it. Entering the grid opens the
 * popup, and leaving the popup or its layout closes it. The popup's layout is built once, on the
 * first Loaded with content present, and the Popup is then added as a child of the grid.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace WelneTia.View.Controls
{
    public class PopExtender : Grid
    {
        public PopExtender()
        {
            Position = PopPosition.LeftToRight;
            _popUp = new Popup();
            _popUp.AllowsTransparency = true;
            // Relative placement positions the popup against the extender rather than at the
            // mouse.
            _popUp.Placement = PlacementMode.Relative;
            _popUp.MouseLeave += _popUp_MouseLeave;
            this.Loaded += PopExtender_Loaded;
        }

        public UIElement PopContent
        {
            get { return (UIElement)GetValue(PopContentProperty); }
            set { SetValue(PopContentProperty, value); }
        }
        public PopPosition Position { get; set; }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
        }
        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            _popUp.IsOpen = true;
        }

        private void _popUp_MouseLeave(object sender, MouseEventArgs e)
        {
            _popUp.IsOpen = false;
        }
        private void Layout_MouseLeave(object sender, MouseEventArgs e)
        {
            _popUp.IsOpen = false;
        }

        private void PopExtender_Loaded(object sender, RoutedEventArgs e)
        {
            // The Child check keeps a repeated Loaded from building a second layout.
            if (PopContent != null && _popUp.Child == null)
            {
                Grid layout = new Grid()
                {
                    Background = new SolidColorBrush(Colors.Transparent)
                };
                layout.ColumnDefinitions.Add(new ColumnDefinition() { Width= GridLength.Auto});
                layout.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
                // This near-invisible grid in column 0 covers the extender's own area, sized from
                // ActualWidth and ActualHeight at Loaded. The pointer therefore stays inside the
                // popup while moving over to the content, and the popup does not close.
                layout.Children.Add(new Grid() { Background = new SolidColorBrush(Colors.White), Opacity = 0.01,Width=this.ActualWidth,Height=this.ActualHeight });
                // Column 1 puts the content to the right of the covering grid.
                PopContent.SetValue(Grid.ColumnProperty, 1);
                layout.Children.Add(PopContent);
                layout.MouseLeave += Layout_MouseLeave;
                _popUp.Child = layout;
                _popUp.SetValue(Canvas.ZIndexProperty,-1);
                Children.Add(_popUp);
            }
        }

        private Popup _popUp;

        /// <summary>
        /// The change callback is empty, so setting PopContent after the layout is built does not
        /// replace the popup's content.
        /// </summary>
        public static readonly DependencyProperty PopContentProperty =
            DependencyProperty.Register("PopContent", typeof(UIElement), typeof(PopExtender), new PropertyMetadata(null, (s, e) =>
            {
            })
            );
        
    }
}

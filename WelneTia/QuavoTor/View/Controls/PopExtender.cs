/*
 * A Grid that shows PopContent in a Popup while it is hovered. Entering the grid opens the popup,
 * and leaving the popup or its layout grid closes it. On load, if PopContent is set and the popup
 * has no child yet, a two-column layout is built: a faint spacer the size of the host, then
 * PopContent beside it. The popup is then added to this grid's own children.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace QuavoTor.View.Controls
{
    public class PopExtender : Grid
    {
        private Popup _popUp;

        /// <summary>
        /// Dependency property for PopContent
        /// </summary>
        public static readonly DependencyProperty PopContentProperty = DependencyProperty.Register("PopContent", typeof(UIElement), typeof(PopExtender), new PropertyMetadata(null, (s, e) =>
        {
        }));

        public PopExtender()
        {
            Position = PopPosition.LeftToRight;
            _popUp = new Popup();
            _popUp.AllowsTransparency = true;
            _popUp.Placement = PlacementMode.Relative;

            _popUp.MouseLeave += new MouseEventHandler(_popUp_MouseLeave);

            this.Loaded+=new RoutedEventHandler(PopExtender_Loaded);
        }

        /// <summary>
        /// Gets or sets the content shown in the pop-up
        /// </summary>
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
            // Only opens; closing comes from MouseLeave on the popup or its layout, not on this
            // grid.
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
            // Without content nothing is built and the popup stays without a child.
            if (PopContent == null) { return; }
            // Guards against a second Loaded building the layout again or adding the popup twice.
            if (_popUp.Child == null)
            {
                Grid layout = new Grid() { Background =new SolidColorBrush(Colors.Transparent)};
                layout.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
                layout.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
                // Spacer in column 0 takes the host's size as measured at load and is not resized
                // afterwards.
                layout.Children.Add(new Grid() { Background = new SolidColorBrush(Colors.White), Opacity = .01, Width = this.ActualWidth, Height = this.ActualHeight });
                // Grid.ColumnProperty, inherited through this class; it puts the content in the
                // second column, to the right of the spacer.
                PopContent.SetValue(ColumnProperty, 1);
                layout.Children.Add(PopContent);
                layout.MouseLeave+=new MouseEventHandler(Layout_MouseLeave);
                _popUp.Child = layout;
                // Sets the popup's z-index to -1 among this grid's children.
                _popUp.SetValue(Panel.ZIndexProperty, -1);
                this.Children.Add(_popUp);
            }
        }
    }
}

/*
 * Displays a draggable marker on a GMap.NET WPF map, bound to one GMapMarker and the map that
 * holds it. It keeps its own bottom-center on the marker's position and shows a popup with the
 * given title while the mouse is over it. Pressing the left button captures the mouse, moving with
 * the button held sets the marker's latitude and longitude from the pointer, and releasing ends
 * the drag.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Controls.Primitives;
using GMap.NET.WindowsPresentation;
using GMap.NET;

namespace GMapTest.Controls
{
    public partial class MapMarkerRed : UserControl
    {
        private Popup _popup;
        private Label _label;
        private GMapMarker _marker;
        private GMapControl _mapControl;

        public MapMarkerRed(GMapControl mapControl, GMapMarker marker,string title)
        {
            InitializeComponent();

            _mapControl = mapControl;
            _marker = marker;

            _popup = new Popup();
            _label = new Label();

            Loaded += new RoutedEventHandler(CustomMarkerDemo_Loaded);
            SizeChanged += new SizeChangedEventHandler(CustomMarkerDemo_SizeChanged);

            MouseEnter += new System.Windows.Input.MouseEventHandler(MarkerControl_MouseEnter);
            MouseLeave += new System.Windows.Input.MouseEventHandler(MarkerControl_MouseLeave);

            MouseMove += new System.Windows.Input.MouseEventHandler(CustomMarkerDemo_MouseMove);

            MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(CustomMarkerDemo_MouseLeftButtonUp);
            MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(CustomMarkerDemo_MouseLeftButtonDown);

            // Mouse placement opens the popup at the pointer rather than beside the control.
            _popup.Placement = System.Windows.Controls.Primitives.PlacementMode.Mouse;

            _label.Background = Brushes.Blue;
            _label.Foreground = Brushes.White;
            _label.BorderBrush = Brushes.WhiteSmoke;
            _label.BorderThickness = new Thickness(2);
            _label.Padding = new Thickness(5);
            _label.FontSize = 22;

            _label.Content = title; 

            _popup.Child = _label;
        }


        #region -- events --

        // Loaded
        void CustomMarkerDemo_Loaded(object sender, RoutedEventArgs e)
        {
            // A frozen image source cannot change and needs no change tracking; Freeze throws when
            // CanFreeze is false, hence the check.
            if (icon.Source.CanFreeze)
            {
                icon.Source.Freeze();
            }
        }

        // change position
        void CustomMarkerDemo_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Shifts the control left by half its width and up by its full height, so its
            // bottom-center marks the point; a 40 by 60 control gets an offset of (-20, -60).
            _marker.Offset = new Point(-e.NewSize.Width / 2, -e.NewSize.Height);
        }

        void CustomMarkerDemo_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // if mouse button is pressed and marker is captured
            // move marker position across the map
            if (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed && IsMouseCaptured)
            {
                // The position is measured against the map control, not this marker, and truncated
                // to whole pixels before FromLocalToLatLng converts it.
                System.Windows.Point p = e.GetPosition(_mapControl);
                _marker.Position = _mapControl.FromLocalToLatLng((int)p.X, (int)p.Y);
            }
        }

        void CustomMarkerDemo_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (!IsMouseCaptured)
            {
                // Capture keeps MouseMove arriving here even when a fast drag outruns the marker.
                System.Windows.Input.Mouse.Capture(this);
            }
        }

        void CustomMarkerDemo_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (IsMouseCaptured)
            {
                // Releasing capture ends the drag, since MouseMove acts only while IsMouseCaptured
                // is true.
                System.Windows.Input.Mouse.Capture(null);
            }
        }


        void MarkerControl_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Undoes the 10000 raise from MouseEnter; the two handlers must stay paired so ZIndex
            // returns to its starting value.
            _marker.ZIndex -= 10000;
            _popup.IsOpen = false;
        }

        void MarkerControl_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            _marker.ZIndex += 10000;
            _popup.IsOpen = true;
        }

        #endregion
    }
}

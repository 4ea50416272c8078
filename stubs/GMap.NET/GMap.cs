// Stand-in for the GMap.NET map library (GMap.NET, GMap.NET.MapProviders, GMap.NET.WindowsPresentation)
// and for the Stuff.PingNetwork helper of its samples, on plain WPF. Only the members the client calls.
// The map draws no tiles (no tile server is reachable here): it lays its markers out by the Web
// Mercator projection around Position at Zoom and marks the centre.
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using GMap.NET.MapProviders;
using GMap.NET.WindowsPresentation;

namespace GMap.NET
{
    /// <summary>
    /// PointLatLng, GMapProvider and GMaps only carry values. Setting GMapControl's Position or
    /// Zoom, resizing it, or adding markers moves each marker's Shape to its projected point plus
    /// Offset, and a marker already on a map calls back into it when its own properties change.
    /// Stuff.PingNetwork waits up to 3000 ms for a reply and gives false on a PingException.
    /// </summary>
    public struct PointLatLng
    {
        public PointLatLng(double lat, double lng)
        {
            Lat = lat;
            Lng = lng;
        }

        public double Lat { get; set; }
        public double Lng { get; set; }
    }

    public enum AccessMode
    {
        ServerAndCache,
        ServerOnly,
        CacheOnly,
    }

    /// <summary>Where the map takes its tiles from.</summary>
    public class GMaps
    {
        public static readonly GMaps Instance = new GMaps();

        public AccessMode Mode { get; set; } = AccessMode.ServerAndCache;
    }

    public delegate void PositionChanged(PointLatLng point);
    public delegate void TileLoadComplete(long elapsedMilliseconds);
    public delegate void TileLoadStart();
    public delegate void MapTypeChanged(GMapProvider type);

    public static class Stuff
    {
        /// <summary>True when the host answers a ping.</summary>
        public static bool PingNetwork(string hostNameOrAddress)
        {
            try
            {
                using (var ping = new Ping())
                    return ping.Send(hostNameOrAddress, 3000).Status == IPStatus.Success;
            }
            catch (PingException)
            {
                return false;
            }
        }
    }
}

namespace GMap.NET.MapProviders
{
    public class GMapProvider
    {
        public GMapProvider(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    public static class GMapProviders
    {
        /// <summary>高德地图</summary>
        public static readonly GMapProvider AMap = new GMapProvider("AMap");
    }
}

namespace GMap.NET.WindowsPresentation
{
    public class GMapControl : Canvas
    {
        private const double TileSize = 256;
        private PointLatLng _position;
        private double _zoom;
        private GMapProvider _mapProvider;

        public GMapControl()
        {
            Background = Brushes.WhiteSmoke;
            ClipToBounds = true;
            Markers.CollectionChanged += Markers_CollectionChanged;
            SizeChanged += (s, e) => UpdateMarkers();
        }

        public event PositionChanged OnPositionChanged;
#pragma warning disable CS0067 // no tiles are loaded here, so these never fire
        public event TileLoadComplete OnTileLoadComplete;
        public event TileLoadStart OnTileLoadStart;
#pragma warning restore CS0067
        public event MapTypeChanged OnMapTypeChanged;

        public GMaps Manager => GMaps.Instance;
        public int MinZoom { get; set; } = 2;
        public int MaxZoom { get; set; } = 17;
        /// <summary>
        /// Only stored; with no tiles fetched, nothing is cached there.
        /// </summary>
        public string CacheLocation { get; set; }
        public bool ShowCenter { get; set; }
        public ObservableCollection<GMapMarker> Markers { get; } = new ObservableCollection<GMapMarker>();

        /// <summary>Zoom level, kept within [MinZoom, MaxZoom].</summary>
        public double Zoom
        {
            get { return _zoom; }
            set
            {
                _zoom = Math.Max(MinZoom, Math.Min(MaxZoom, value));
                UpdateMarkers();
            }
        }

        public GMapProvider MapProvider
        {
            get { return _mapProvider; }
            set
            {
                _mapProvider = value;
                OnMapTypeChanged?.Invoke(value);
            }
        }

        /// <summary>The point at the centre of the control.</summary>
        public PointLatLng Position
        {
            get { return _position; }
            set
            {
                _position = value;
                UpdateMarkers();
                OnPositionChanged?.Invoke(value);
            }
        }

        public PointLatLng FromLocalToLatLng(int x, int y)
        {
            var center = Project(_position);
            var world = TileSize * Math.Pow(2, _zoom);
            var px = (center.X + x - ActualWidth / 2) / world;
            var py = (center.Y + y - ActualHeight / 2) / world;
            var lat = 90 - 360 * Math.Atan(Math.Exp((py - 0.5) * 2 * Math.PI)) / Math.PI;
            return new PointLatLng(lat, px * 360 - 180);
        }

        internal Point FromLatLngToLocal(PointLatLng point)
        {
            var center = Project(_position);
            var p = Project(point);
            return new Point(p.X - center.X + ActualWidth / 2, p.Y - center.Y + ActualHeight / 2);
        }

        // Web Mercator: the world is TileSize * 2^Zoom pixels square.
        private Point Project(PointLatLng point)
        {
            var world = TileSize * Math.Pow(2, _zoom);
            var sinLat = Math.Sin(Math.Max(-85.05112878, Math.Min(85.05112878, point.Lat)) * Math.PI / 180);
            var x = (point.Lng + 180) / 360;
            var y = 0.5 - Math.Log((1 + sinLat) / (1 - sinLat)) / (4 * Math.PI);
            return new Point(x * world, y * world);
        }

        internal void UpdateMarker(GMapMarker marker)
        {
            if (marker.Shape == null)
                return;
            if (!Children.Contains(marker.Shape))
                Children.Add(marker.Shape);
            var local = FromLatLngToLocal(marker.Position);
            SetLeft(marker.Shape, local.X + marker.Offset.X);
            SetTop(marker.Shape, local.Y + marker.Offset.Y);
            SetZIndex(marker.Shape, marker.ZIndex);
        }

        private void UpdateMarkers()
        {
            foreach (var marker in Markers)
                UpdateMarker(marker);
        }

        private void Markers_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
                foreach (GMapMarker marker in e.OldItems)
                {
                    marker.Map = null;
                    Children.Remove(marker.Shape);
                }
            if (e.NewItems != null)
                foreach (GMapMarker marker in e.NewItems)
                {
                    marker.Map = this;
                    UpdateMarker(marker);
                }
        }

        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);
            if (ShowCenter)
            {
                var pen = new Pen(Brushes.Red, 1);
                var c = new Point(ActualWidth / 2, ActualHeight / 2);
                dc.DrawLine(pen, new Point(c.X - 8, c.Y), new Point(c.X + 8, c.Y));
                dc.DrawLine(pen, new Point(c.X, c.Y - 8), new Point(c.X, c.Y + 8));
            }
        }
    }

    /// <summary>A shape placed on the map at Position, moved by Offset.</summary>
    public class GMapMarker
    {
        private PointLatLng _position;
        private UIElement _shape;
        private Point _offset;
        private int _zIndex;

        public GMapMarker(PointLatLng position)
        {
            _position = position;
        }

        internal GMapControl Map { get; set; }

        public PointLatLng Position
        {
            get { return _position; }
            set { _position = value; Map?.UpdateMarker(this); }
        }

        public UIElement Shape
        {
            get { return _shape; }
            set
            {
                if (_shape != null)
                    Map?.Children.Remove(_shape);
                _shape = value;
                Map?.UpdateMarker(this);
            }
        }

        public Point Offset
        {
            get { return _offset; }
            set { _offset = value; Map?.UpdateMarker(this); }
        }

        public int ZIndex
        {
            get { return _zIndex; }
            set { _zIndex = value; Map?.UpdateMarker(this); }
        }
    }
}

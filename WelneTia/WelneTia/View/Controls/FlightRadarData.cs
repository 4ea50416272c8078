/*
 * Mutable struct for one tracked map point. Assignment copies every field, so each copy changes on
 * its own. The position is a GMap.NET coordinate, and altitude and speed stay unparsed strings.
 */
using GMap.NET;
using GMap.NET.MapProviders;
using GMap.NET.WindowsPresentation;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using QuavoTor.Common.Logging;

namespace WelneTia.View.Controls
{
    public struct FlightRadarData
    {
        public string name;
        public string hex;
        public PointLatLng point;
        public int bearing;
        public string altitude;
        public string speed;
        public int Id;
    }
}

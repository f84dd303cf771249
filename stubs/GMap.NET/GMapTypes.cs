// Stand-in for the GMap.NET map control (no tile download; overlays drawn on a plain background).
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;

namespace GMap.NET
{
    public struct PointLatLng
    {
        public PointLatLng(double lat, double lng) { Lat = lat; Lng = lng; }
        public double Lat { get; set; }
        public double Lng { get; set; }
    }

    public struct GPoint
    {
        public GPoint(long x, long y) { X = x; Y = y; }
        public long X { get; set; }
        public long Y { get; set; }
    }

    public delegate void MapZoomChanged();
}

namespace GMap.NET.MapProviders
{
    public abstract class GMapProvider
    {
        public abstract string Name { get; }
    }

    public class BingSatelliteMapProvider : GMapProvider
    {
        public static readonly BingSatelliteMapProvider Instance = new BingSatelliteMapProvider();
        public override string Name => "BingSatelliteMap";
    }

    public class GoogleSatelliteMapProvider : GMapProvider
    {
        public static readonly GoogleSatelliteMapProvider Instance = new GoogleSatelliteMapProvider();
        public override string Name => "GoogleSatelliteMap";
    }
}

namespace GMap.NET.WindowsForms
{
    public class GMapOverlay
    {
        private bool isVisible = true;

        public GMapOverlay(string id)
        {
            Id = id;
            Markers.CollectionChanged += (s, e) => Control?.Redraw();
            Polygons.CollectionChanged += (s, e) => Control?.Redraw();
            Routes.CollectionChanged += (s, e) => Control?.Redraw();
        }

        public string Id { get; set; }
        public GMapControl Control { get; internal set; }
        public ObservableCollection<GMapMarker> Markers { get; } = new ObservableCollection<GMapMarker>();
        public ObservableCollection<GMapPolygon> Polygons { get; } = new ObservableCollection<GMapPolygon>();
        public ObservableCollection<GMapRoute> Routes { get; } = new ObservableCollection<GMapRoute>();

        public bool IsVisibile
        {
            get { return isVisible; }
            set { isVisible = value; Control?.Redraw(); }
        }

        public void Clear()
        {
            Markers.Clear();
            Polygons.Clear();
            Routes.Clear();
        }
    }

    public abstract class GMapMarker
    {
        protected GMapMarker(PointLatLng pos) { Position = pos; }
        public PointLatLng Position { get; set; }
        public object Tag { get; set; }
        /// <summary>
        /// The text is stored but never displayed here, whereas GMap.NET shows a marker's tooltip
        /// text on the map.
        /// </summary>
        public string ToolTipText { get; set; }
    }

    public class GMapPolygon
    {
        public GMapPolygon(List<PointLatLng> points, string name)
        {
            Points = points ?? new List<PointLatLng>();
            Name = name;
        }

        public List<PointLatLng> Points { get; set; }
        public string Name { get; set; }
        public Brush Fill { get; set; } = new SolidBrush(Color.FromArgb(60, Color.Blue));
        public Pen Stroke { get; set; } = new Pen(Color.Blue);
    }

    public class GMapRoute
    {
        public GMapRoute(IEnumerable<PointLatLng> points, string name)
        {
            Points = points == null ? new List<PointLatLng>() : new List<PointLatLng>(points);
            Name = name;
        }

        public List<PointLatLng> Points { get; set; }
        public string Name { get; set; }
        public Pen Stroke { get; set; } = new Pen(Color.Blue, 3);
    }
}

namespace GMap.NET.WindowsForms.Markers
{
    public enum GMarkerGoogleType { green, yellow, red, blue, red_dot, blue_dot, green_dot, yellow_dot }

    public class GMarkerGoogle : GMapMarker
    {
        public GMarkerGoogle(PointLatLng p, GMarkerGoogleType type) : base(p) { Type = type; }
        public GMarkerGoogleType Type { get; set; }
    }
}

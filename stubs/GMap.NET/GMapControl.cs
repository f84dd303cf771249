// Stand-in for the GMap.NET map control (no tile download; overlays drawn on a plain background).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using GMap.NET.MapProviders;
using GMap.NET.WindowsForms.Markers;

namespace GMap.NET.WindowsForms
{
    public class GMapOverlayCollection : Collection<GMapOverlay>
    {
        private readonly GMapControl owner;

        internal GMapOverlayCollection(GMapControl owner) { this.owner = owner; }

        protected override void InsertItem(int index, GMapOverlay item)
        {
            base.InsertItem(index, item);
            if (item != null) item.Control = owner;
            owner.Redraw();
        }

        protected override void SetItem(int index, GMapOverlay item)
        {
            if (this[index] != null) this[index].Control = null;
            base.SetItem(index, item);
            if (item != null) item.Control = owner;
            owner.Redraw();
        }

        protected override void RemoveItem(int index)
        {
            if (this[index] != null) this[index].Control = null;
            base.RemoveItem(index);
            owner.Redraw();
        }

        protected override void ClearItems()
        {
            foreach (var o in this) if (o != null) o.Control = null;
            base.ClearItems();
            owner.Redraw();
        }
    }

    public class GMapControl : UserControl
    {
        private const double MaxLat = 85.05112878;
        private PointLatLng position;
        private double zoom = 2;
        private GMapProvider mapProvider;
        private bool holdInvalidation;

        public GMapControl()
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
            Overlays = new GMapOverlayCollection(this);
        }

        public event MapZoomChanged OnMapZoomChanged;

        public GMapOverlayCollection Overlays { get; }

        public PointLatLng Position
        {
            get { return position; }
            set { position = value; Redraw(); }
        }

        public double Zoom
        {
            get { return zoom; }
            set
            {
                // The range is fixed at 1 to 22 here, whereas GMap.NET clamps to its MinZoom and
                // MaxZoom properties.
                double z = Math.Max(1, Math.Min(22, value));
                if (z == zoom) return;
                zoom = z;
                OnMapZoomChanged?.Invoke();
                Redraw();
            }
        }

        public GMapProvider MapProvider
        {
            get { return mapProvider; }
            set { mapProvider = value; Redraw(); }
        }

        public bool HoldInvalidation
        {
            get { return holdInvalidation; }
            set { holdInvalidation = value; if (!value) Redraw(); }
        }

        internal void Redraw()
        {
            if (!holdInvalidation) Invalidate();
        }

        private double WorldSize => 256.0 * Math.Pow(2, zoom);

        private static void ToPixel(PointLatLng p, double size, out double x, out double y)
        {
            double lat = Math.Max(-MaxLat, Math.Min(MaxLat, p.Lat));
            double s = Math.Sin(lat * Math.PI / 180);
            x = (p.Lng + 180) / 360 * size;
            y = (0.5 - Math.Log((1 + s) / (1 - s)) / (4 * Math.PI)) * size;
        }

        public GPoint FromLatLngToLocal(PointLatLng p)
        {
            double size = WorldSize;
            ToPixel(position, size, out double cx, out double cy);
            ToPixel(p, size, out double px, out double py);
            return new GPoint((long)Math.Round(px - cx + Width / 2.0), (long)Math.Round(py - cy + Height / 2.0));
        }

        public PointLatLng FromLocalToLatLng(int x, int y)
        {
            double size = WorldSize;
            ToPixel(position, size, out double cx, out double cy);
            double px = cx + x - Width / 2.0;
            double py = cy + y - Height / 2.0;
            double lng = px / size * 360 - 180;
            double lat = Math.Atan(Math.Sinh(Math.PI - 2 * Math.PI * py / size)) * 180 / Math.PI;
            return new PointLatLng(lat, lng);
        }

        // The wheel goes to the focused control, so the map takes the focus when the mouse comes in.
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            Focus();
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            int notches = e.Delta / 120;
            if (notches == 0) notches = Math.Sign(e.Delta);
            Zoom = zoom + notches;
        }

        private PointF[] ToLocal(List<PointLatLng> points)
        {
            var result = new PointF[points.Count];
            for (int i = 0; i < points.Count; i++)
            {
                GPoint g = FromLatLngToLocal(points[i]);
                result[i] = new PointF(g.X, g.Y);
            }
            return result;
        }

        /// <summary>
        /// Markers are painted as 10-pixel dots coloured by GMarkerGoogle type, whereas GMap.NET
        /// draws each marker's image.
        /// </summary>
        private static Color MarkerColor(GMapMarker m)
        {
            if (!(m is GMarkerGoogle g)) return Color.Red;
            switch (g.Type)
            {
                case GMarkerGoogleType.blue:
                case GMarkerGoogleType.blue_dot: return Color.Blue;
                case GMarkerGoogleType.green:
                case GMarkerGoogleType.green_dot: return Color.Green;
                case GMarkerGoogleType.yellow:
                case GMarkerGoogleType.yellow_dot: return Color.Yellow;
                default: return Color.Red;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(Color.FromArgb(60, 60, 60));
            g.SmoothingMode = SmoothingMode.AntiAlias;
            using (var font = new Font("Arial", 8f))
                g.DrawString(mapProvider?.Name ?? "no map provider", font, Brushes.LightGray, 4, 4);

            foreach (GMapOverlay o in Overlays)
            {
                if (o == null || !o.IsVisibile) continue;
                foreach (GMapPolygon poly in o.Polygons)
                {
                    if (poly?.Points == null || poly.Points.Count < 2) continue;
                    try
                    {
                        PointF[] pts = ToLocal(poly.Points);
                        if (poly.Fill != null) g.FillPolygon(poly.Fill, pts);
                        if (poly.Stroke != null) g.DrawPolygon(poly.Stroke, pts);
                    }
                    catch (Exception) { }
                }
                foreach (GMapRoute route in o.Routes)
                {
                    if (route?.Points == null || route.Points.Count < 2 || route.Stroke == null) continue;
                    try { g.DrawLines(route.Stroke, ToLocal(route.Points)); }
                    catch (Exception) { }
                }
                foreach (GMapMarker m in o.Markers)
                {
                    if (m == null) continue;
                    GPoint p = FromLatLngToLocal(m.Position);
                    if (p.X < -10 || p.Y < -10 || p.X > Width + 10 || p.Y > Height + 10) continue;
                    using (var b = new SolidBrush(MarkerColor(m)))
                        g.FillEllipse(b, p.X - 5, p.Y - 5, 10, 10);
                }
            }
            base.OnPaint(e);
        }
    }
}

// Stand-in for ArcObjects (ESRI.ArcGIS.Geometry): only the members HObO calls.
// Points and shapefile polygons, a bag whose Contains asks NetTopologySuite, and spatial
// references that are carried, never projected (everything HObO makes is NAD 1983, EPSG 4269).
using System.Collections.Generic;
using System.Linq;
using NetTopologySuite.IO;
using Nts = NetTopologySuite.Geometries;

namespace ESRI.ArcGIS.Geometry
{
    public enum esriGeometryType
    {
        esriGeometryPoint,
        esriGeometryMultipoint,
        esriGeometryPolyline,
        esriGeometryPolygon
    }

    public enum esriSRGeoCSType
    {
        esriSRGeoCS_NAD1983 = 4269
    }

    public interface IGeometry
    {
    }

    public interface IPoint : IGeometry
    {
        double X { get; set; }
        double Y { get; set; }
        void PutCoords(double x, double y);
    }

    public interface IEnvelope
    {
        IPoint LowerLeft { get; }
        IPoint UpperRight { get; }
    }

    public interface IGeometryCollection
    {
        void AddGeometry(IGeometry geometry, ref object before, ref object after);
    }

    public interface IRelationalOperator
    {
        bool Contains(IGeometry other);
    }

    public interface ISpatialReference
    {
        void SetDomain(double xMin, double xMax, double yMin, double yMax);
    }

    public interface IGeographicCoordinateSystem : ISpatialReference
    {
    }

    public interface ISpatialReferenceFactory
    {
        IGeographicCoordinateSystem CreateGeographicCoordinateSystem(int gcsType);
    }

    public class Point : IPoint
    {
        public double X { get; set; }
        public double Y { get; set; }

        public void PutCoords(double x, double y)
        {
            X = x;
            Y = y;
        }
    }

    public class PointClass : Point
    {
    }

    public class GeometryBag : IGeometry, IGeometryCollection, IRelationalOperator
    {
        private readonly List<IGeometry> members = new List<IGeometry>();

        public void AddGeometry(IGeometry geometry, ref object before, ref object after)
        {
            members.Add(geometry);
        }

        /// <summary>True when any geometry in the bag holds the other one.</summary>
        public bool Contains(IGeometry other)
        {
            Nts.Geometry inner = Shapes.ToNts(other);
            return members.Any(m => Shapes.ToNts(m).Contains(inner));
        }
    }

    public class GeometryBagClass : GeometryBag
    {
    }

    public class SpatialReferenceEnvironment : ISpatialReferenceFactory
    {
        public IGeographicCoordinateSystem CreateGeographicCoordinateSystem(int gcsType)
        {
            return new GeographicCoordinateSystem(gcsType);
        }
    }

    public class SpatialReferenceEnvironmentClass : SpatialReferenceEnvironment
    {
    }

    /// <summary>A coordinate system known by its EPSG code.</summary>
    internal sealed class GeographicCoordinateSystem : IGeographicCoordinateSystem
    {
        internal readonly int Code;

        internal GeographicCoordinateSystem(int code)
        {
            Code = code;
        }

        public void SetDomain(double xMin, double xMax, double yMin, double yMax)
        {
            // The domain only tunes a real store's coordinate precision; nothing is projected here.
        }
    }

    /// <summary>Any geometry other than a point, such as a polygon read from a shapefile.</summary>
    internal sealed class Shape : IGeometry
    {
        internal readonly Nts.Geometry Geometry;

        internal Shape(Nts.Geometry geometry)
        {
            Geometry = geometry;
        }
    }

    internal sealed class Envelope : IEnvelope
    {
        private readonly Nts.Envelope box;

        internal Envelope(Nts.Envelope box)
        {
            this.box = box;
        }

        public IPoint LowerLeft => new PointClass { X = box.MinX, Y = box.MinY };
        public IPoint UpperRight => new PointClass { X = box.MaxX, Y = box.MaxY };
    }

    /// <summary>Moves geometries between these classes, NetTopologySuite and WKT text.</summary>
    internal static class Shapes
    {
        internal static Nts.Geometry ToNts(IGeometry geometry)
        {
            return geometry is IPoint p ? new Nts.Point(p.X, p.Y) : ((Shape)geometry).Geometry;
        }

        internal static IGeometry FromNts(Nts.Geometry geometry)
        {
            return geometry is Nts.Point p ? new PointClass { X = p.X, Y = p.Y } : (IGeometry)new Shape(geometry);
        }

        internal static string ToWkt(IGeometry geometry)
        {
            return new WKTWriter().Write(ToNts(geometry));
        }

        internal static Nts.Geometry ReadWkt(string wkt)
        {
            return new WKTReader().Read(wkt);
        }
    }
}

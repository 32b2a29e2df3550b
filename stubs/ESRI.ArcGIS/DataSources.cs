// Stand-in for ArcObjects (ESRI.ArcGIS.DataSourcesGDB and ESRI.ArcGIS.DataSourcesFile): only
// the members HObO calls. The personal geodatabase factory opens the DataSet file kept by
// Geodatabase.cs; the shapefile factory reads .shp and .dbf files with NetTopologySuite.
using System;
using System.Data;
using System.IO;
using System.Linq;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using NetTopologySuite.IO.Esri;
using NetTopologySuite.IO.Esri.Dbf;
using NetTopologySuite.IO.Esri.Dbf.Fields;

namespace ESRI.ArcGIS.DataSourcesGDB
{
    public class AccessWorkspaceFactory : IWorkspaceFactory
    {
        internal const string ProgID = "esriDataSourcesGDB.AccessWorkspaceFactory";

        /// <summary>Makes a new, empty geodatabase file, replacing any file at that path.</summary>
        public IWorkspaceName Create(string parentDirectory, string name, IPropertySet connectionProperties, int hWnd)
        {
            string path = Path.Combine(parentDirectory, name);
            // The file written here is a System.Data.DataSet saved as XML with its schema, not the
            // Microsoft Access database file that ArcObjects creates for a personal geodatabase.
            Workspace.OpenFile(path, true);
            return new WorkspaceNameClass { WorkspaceFactoryProgID = ProgID, PathName = path };
        }

        public IWorkspaceName GetWorkspaceName(string parentDirectory, IFileNames fileNames)
        {
            string path = Path.Combine(parentDirectory, ((FileNamesClass)fileNames).Names.First());
            return new WorkspaceNameClass { WorkspaceFactoryProgID = ProgID, PathName = path };
        }

        public bool IsWorkspace(string fileName)
        {
            // Any existing file counts as a workspace here, whereas ArcObjects answers true only
            // for a file that is a personal geodatabase.
            return File.Exists(fileName);
        }

        public IWorkspace OpenFromFile(string fileName, int hWnd)
        {
            return Workspace.OpenFile(fileName, false);
        }
    }

    public class AccessWorkspaceFactoryClass : AccessWorkspaceFactory
    {
    }
}

namespace ESRI.ArcGIS.DataSourcesFile
{
    /// <summary>A workspace is a folder; "name.shp" opens a feature class, "name.dbf" a table.</summary>
    public class ShapefileWorkspaceFactory : IWorkspaceFactory
    {
        public IWorkspaceName Create(string parentDirectory, string name, IPropertySet connectionProperties, int hWnd)
        {
            string path = Directory.CreateDirectory(Path.Combine(parentDirectory, name)).FullName;
            return new WorkspaceNameClass { WorkspaceFactoryProgID = Shapefiles.ProgID, PathName = path };
        }

        public IWorkspaceName GetWorkspaceName(string parentDirectory, IFileNames fileNames)
        {
            return new WorkspaceNameClass { WorkspaceFactoryProgID = Shapefiles.ProgID, PathName = parentDirectory };
        }

        public bool IsWorkspace(string fileName)
        {
            return Directory.Exists(fileName);
        }

        public IWorkspace OpenFromFile(string fileName, int hWnd)
        {
            return Shapefiles.Open(fileName);
        }
    }

    public class ShapefileWorkspaceFactoryClass : ShapefileWorkspaceFactory
    {
    }

    /// <summary>
    /// Loads a shapefile or dBASE table into the same form as a geodatabase table, read-only:
    /// a shapefile gets FID (numbered from 0) and Shape, a .dbf gets OID (also from 0), then the
    /// dBASE fields. Spatial references are not read: everything is taken as NAD 1983.
    /// </summary>
    internal static class Shapefiles
    {
        internal const string ProgID = "esriDataSourcesFile.ShapefileWorkspaceFactory";

        internal static Workspace Open(string folder)
        {
            if (!Directory.Exists(folder))
            {
                throw Workspace.Fail("No folder " + folder);
            }
            return new Workspace(null, name => Read(Path.Combine(folder, name)));
        }

        private static DataTable Read(string path)
        {
            bool isTable = Path.GetExtension(path).Equals(".dbf", StringComparison.OrdinalIgnoreCase);
            if (Path.GetExtension(path).Length == 0)
            {
                path += ".shp";
            }
            if (!File.Exists(path))
            {
                throw Workspace.Fail("No file " + path);
            }
            var table = new DataTable(Path.GetFileNameWithoutExtension(path));
            table.Columns.Add(GdbTable.Column(new FieldClass { Name = isTable ? "OID" : "FID", Type = esriFieldType.esriFieldTypeOID }));
            if (isTable)
            {
                using (var dbf = new DbfReader(path, null))
                {
                    Fill(table, dbf.Fields, dbf.Read, null);
                }
            }
            else
            {
                using (var shp = Shapefile.OpenRead(path))
                {
                    string type = shp.ShapeType.ToString();
                    // Z and M shape types map to the plain geometry type, and HasZ and HasM stay
                    // false, whereas ArcObjects reports Z and M values for such shapefiles.
                    var shape = new GeometryDefClass
                    {
                        GeometryType = type.StartsWith("Polygon") ? esriGeometryType.esriGeometryPolygon
                            : type.StartsWith("PolyLine") ? esriGeometryType.esriGeometryPolyline
                            : type.StartsWith("MultiPoint") ? esriGeometryType.esriGeometryMultipoint
                            : esriGeometryType.esriGeometryPoint,
                        SpatialReference = new GeographicCoordinateSystem((int)esriSRGeoCSType.esriSRGeoCS_NAD1983)
                    };
                    table.Columns.Add(GdbTable.Column(new FieldClass { Name = "Shape", Type = esriFieldType.esriFieldTypeGeometry, GeometryDef = shape }));
                    Fill(table, shp.Fields, shp.Read, () => shp.Geometry == null || shp.Geometry.IsEmpty ? null : Shapes.FromNts(shp.Geometry));
                }
            }
            return table;
        }

        /// <summary>
        /// Character fields become strings of their length, dates dates, 32-bit numbers integers,
        /// other numbers doubles, anything else text.
        /// </summary>
        private static void Fill(DataTable table, DbfFieldCollection fields, Func<bool> read, Func<IGeometry> shape)
        {
            foreach (DbfField field in fields)
            {
                table.Columns.Add(GdbTable.Column(new FieldClass
                {
                    Name = field.Name,
                    Type = field is DbfCharacterField || field is DbfLogicalField ? esriFieldType.esriFieldTypeString
                        : field is DbfDateField ? esriFieldType.esriFieldTypeDate
                        : field is DbfNumericInt32Field ? esriFieldType.esriFieldTypeInteger
                        : esriFieldType.esriFieldTypeDouble,
                    Length = field is DbfLogicalField ? 5 : field.Length
                }));
            }
            for (int id = 0; read(); id++)
            {
                DataRow row = table.NewRow();
                row[0] = id;
                if (shape != null)
                {
                    row[1] = GdbTable.Value(table.Columns[1], shape());
                }
                foreach (DbfField field in fields)
                {
                    row[field.Name] = GdbTable.Value(table.Columns[field.Name], field.Value);
                }
                table.Rows.Add(row);
            }
        }
    }
}

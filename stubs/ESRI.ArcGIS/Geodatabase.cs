// Stand-in for ArcObjects (ESRI.ArcGIS.Geodatabase): only the members HObO calls.
// A personal geodatabase is one file: a System.Data.DataSet written with its schema. Each
// field's ArcObjects type and length ride in the column's extended properties, geometry is
// kept as WKT text, and where clauses are evaluated by DataTable.Select.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Xml;
using ESRI.ArcGIS.DataSourcesFile;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geometry;
using Nts = NetTopologySuite.Geometries;

namespace ESRI.ArcGIS.Geodatabase
{
    public enum esriDatasetType
    {
        esriDTAny,
        esriDTFeatureClass,
        esriDTTable
    }

    public enum esriFeatureType
    {
        esriFTSimple
    }

    public enum esriFieldType
    {
        esriFieldTypeInteger,
        esriFieldTypeDouble,
        esriFieldTypeString,
        esriFieldTypeDate,
        esriFieldTypeOID,
        esriFieldTypeGeometry
    }

    public enum esriFieldNameErrorType
    {
        esriSQLReservedWord,
        esriDuplicatedFieldName,
        esriInvalidCharacter,
        esriInvalidFieldNameLength
    }

    public interface IWorkspaceFactory
    {
        IWorkspaceName Create(string parentDirectory, string name, IPropertySet connectionProperties, int hWnd);
        IWorkspaceName GetWorkspaceName(string parentDirectory, IFileNames fileNames);
        bool IsWorkspace(string fileName);
        IWorkspace OpenFromFile(string fileName, int hWnd);
    }

    public interface IWorkspace
    {
        IEnumDataset get_Datasets(esriDatasetType datasetType);
        IEnumDatasetName get_DatasetNames(esriDatasetType datasetType);
    }

    public interface IFeatureWorkspace
    {
        ITable OpenTable(string name);
        IFeatureClass OpenFeatureClass(string name);
        ITable CreateTable(string name, IFields fields, object clsid, object extClsid, string configKeyword);
        IFeatureClass CreateFeatureClass(string name, IFields fields, object clsid, object extClsid,
            esriFeatureType featureType, string shapeFieldName, string configKeyword);
    }

    public interface IWorkspaceEdit
    {
        bool IsBeingEdited();
    }

    public interface IDatabaseCompact
    {
        bool CanCompact();
        void Compact();
    }

    public interface IDataset
    {
        string Name { get; }
        bool CanDelete();
        void Delete();
    }

    public interface IGeoDataset
    {
        IEnvelope Extent { get; }
    }

    public interface IEnumDataset
    {
        IDataset Next();
    }

    public interface IWorkspaceName
    {
        string WorkspaceFactoryProgID { get; set; }
        string PathName { get; set; }
    }

    public interface IDatasetName
    {
        string Name { get; set; }
        IWorkspaceName WorkspaceName { get; set; }
    }

    public interface ITableName
    {
    }

    public interface IEnumDatasetName
    {
        IDatasetName Next();
    }

    public interface IField
    {
        string Name { get; }
        esriFieldType Type { get; }
        int Length { get; }
    }

    public interface IFieldEdit : IField
    {
        new string Name { get; set; }
        new esriFieldType Type { get; set; }
        new int Length { get; set; }
        bool Required { get; set; }
        IGeometryDefEdit GeometryDef { get; set; }
    }

    public interface IFields
    {
        int FieldCount { get; }
        IField get_Field(int index);
        int FindField(string name);
    }

    public interface IFieldsEdit : IFields
    {
        void AddField(IField field);
    }

    public interface IGeometryDefEdit
    {
        esriGeometryType GeometryType { get; set; }
        int GridCount { get; set; }
        bool HasM { get; set; }
        bool HasZ { get; set; }
        ISpatialReference SpatialReference { get; set; }
        void set_GridSize(int index, double size);
    }

    public interface IQueryFilter
    {
        string WhereClause { get; set; }
    }

    public interface IQueryFilter2 : IQueryFilter
    {
    }

    public interface IRow
    {
        IFields Fields { get; }
        object get_Value(int index);
        void set_Value(int index, object value);
        void Store();
        void Delete();
    }

    public interface IFeature : IRow
    {
        IGeometry Shape { get; set; }
        IGeometry ShapeCopy { get; }
    }

    public interface ICursor
    {
        IRow NextRow();
    }

    public interface IFeatureCursor
    {
        IFeature NextFeature();
    }

    public interface ITable
    {
        IFields Fields { get; }
        int FindField(string name);
        ICursor Search(IQueryFilter filter, bool recycling);
        IRow CreateRow();
        int RowCount(IQueryFilter filter);
        void AddField(IField field);
    }

    public interface IFeatureClass
    {
        IFields Fields { get; }
        int FindField(string name);
        esriGeometryType ShapeType { get; }
        IFeatureCursor Search(IQueryFilter filter, bool recycling);
        IFeature CreateFeature();
        IFeature GetFeature(int id);
        int FeatureCount(IQueryFilter filter);
    }

    public interface ITableSort
    {
        string Fields { get; set; }
        IQueryFilter QueryFilter { get; set; }
        ITable Table { get; set; }
        ICursor Rows { get; }
        void Sort(object trackCancel);
    }

    public interface ISelectionSet
    {
        int Count { get; }
        void Search(IQueryFilter filter, bool recycling, out ICursor cursor);
    }

    public interface IFieldError
    {
        int FieldIndex { get; }
        esriFieldNameErrorType FieldError { get; }
    }

    public interface IEnumFieldError
    {
        IFieldError Next();
    }

    public interface IFieldChecker
    {
        void Validate(IFields fields, out IEnumFieldError error, out IFields fixedFields);
    }

    public interface IInvalidObjectInfo
    {
    }

    public interface IEnumInvalidObject
    {
        IInvalidObjectInfo Next();
    }

    public interface IFeatureDataConverter
    {
        IEnumInvalidObject ConvertTable(IDatasetName inputDatasetName, IQueryFilter inputQueryFilter,
            IDatasetName outputDatasetName, IFields outputFields, string configKey, int flushInterval, int parentHWnd);
    }

    public class FieldClass : IFieldEdit
    {
        public string Name { get; set; }
        public esriFieldType Type { get; set; }
        public int Length { get; set; }
        public bool Required { get; set; }
        public IGeometryDefEdit GeometryDef { get; set; }
    }

    public class FieldsClass : IFieldsEdit
    {
        private readonly List<IField> fields = new List<IField>();

        public int FieldCount => fields.Count;

        public IField get_Field(int index)
        {
            return fields[index];
        }

        /// <summary>Ignores case, as the code relies on; -1 when there is no such field.</summary>
        public int FindField(string name)
        {
            return fields.FindIndex(f => string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        public void AddField(IField field)
        {
            fields.Add(field);
        }
    }

    public class GeometryDef : IGeometryDefEdit
    {
        public esriGeometryType GeometryType { get; set; }
        public int GridCount { get; set; }
        public bool HasM { get; set; }
        public bool HasZ { get; set; }
        public ISpatialReference SpatialReference { get; set; }

        public void set_GridSize(int index, double size)
        {
            // A spatial index grid only speeds up a real store; DataTable.Select scans.
        }
    }

    public class GeometryDefClass : GeometryDef
    {
    }

    public class QueryFilter : IQueryFilter2
    {
        public string WhereClause { get; set; }
    }

    public class QueryFilterClass : QueryFilter
    {
    }

    /// <summary>Sorts ascending on one or more comma-separated fields.</summary>
    public class TableSort : ITableSort
    {
        public string Fields { get; set; }
        public IQueryFilter QueryFilter { get; set; }
        public ITable Table { get; set; }
        public ICursor Rows { get; private set; }

        public void Sort(object trackCancel)
        {
            var table = (GdbTable)Table;
            string order = string.Join(",", Fields.Split(',').Select(f => "[" + f.Trim() + "]"));
            Rows = new GdbCursor(table, table.Data.Select(GdbTable.Sql(QueryFilter?.WhereClause), order));
        }
    }

    public class WorkspaceNameClass : IWorkspaceName, IName
    {
        public string WorkspaceFactoryProgID { get; set; }
        public string PathName { get; set; }

        public object Open()
        {
            return (WorkspaceFactoryProgID ?? "").Contains("Shapefile") ? Shapefiles.Open(PathName) : Workspace.OpenFile(PathName, false);
        }
    }

    public class TableNameClass : ITableName, IDatasetName, IName
    {
        public string Name { get; set; }
        public IWorkspaceName WorkspaceName { get; set; }

        public object Open()
        {
            return ((IFeatureWorkspace)((IName)WorkspaceName).Open()).OpenTable(Name);
        }
    }

    /// <summary>
    /// Flags names a personal geodatabase cannot hold: duplicates, words that would break a where
    /// clause, names not made of letters, digits and underscores starting with a letter, and names
    /// longer than 64 characters. The error enumeration is null when every name is fine.
    /// </summary>
    public class FieldCheckerClass : IFieldChecker
    {
        private static readonly string[] Reserved =
        {
            "AND", "OR", "NOT", "LIKE", "IN", "IS", "NULL", "TRUE", "FALSE",
            "SELECT", "FROM", "WHERE", "ORDER", "GROUP", "BY", "TABLE"
        };

        public void Validate(IFields fields, out IEnumFieldError error, out IFields fixedFields)
        {
            var errors = new List<object>();
            var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            for (int i = 0; i < fields.FieldCount; i++)
            {
                string name = fields.get_Field(i).Name ?? "";
                if (!seen.Add(name))
                {
                    errors.Add(new NameError(i, esriFieldNameErrorType.esriDuplicatedFieldName));
                }
                else if (Reserved.Contains(name.ToUpperInvariant()))
                {
                    errors.Add(new NameError(i, esriFieldNameErrorType.esriSQLReservedWord));
                }
                else if (name.Length == 0 || name.Length > 64)
                {
                    errors.Add(new NameError(i, esriFieldNameErrorType.esriInvalidFieldNameLength));
                }
                else if (!char.IsLetter(name[0]) || !name.All(c => char.IsLetterOrDigit(c) || c == '_'))
                {
                    errors.Add(new NameError(i, esriFieldNameErrorType.esriInvalidCharacter));
                }
            }
            error = errors.Count == 0 ? null : new Items(errors);
            // The fields come back unchanged, whereas ArcObjects returns copies whose invalid
            // names have been corrected.
            fixedFields = fields;
        }
    }

    /// <summary>Copies a table (a .dbf from a shapefile folder) into a new geodatabase table.</summary>
    public class FeatureDataConverterClass : IFeatureDataConverter
    {
        public IEnumInvalidObject ConvertTable(IDatasetName inputDatasetName, IQueryFilter inputQueryFilter,
            IDatasetName outputDatasetName, IFields outputFields, string configKey, int flushInterval, int parentHWnd)
        {
            var input = (GdbTable)((IName)inputDatasetName).Open();
            var fields = new FieldsClass();
            if (!Enumerable.Range(0, outputFields.FieldCount).Any(i => outputFields.get_Field(i).Type == esriFieldType.esriFieldTypeOID))
            {
                fields.AddField(new FieldClass { Name = "OID", Type = esriFieldType.esriFieldTypeOID });
            }
            for (int i = 0; i < outputFields.FieldCount; i++)
            {
                fields.AddField(outputFields.get_Field(i));
            }
            var workspace = (IFeatureWorkspace)((IName)outputDatasetName.WorkspaceName).Open();
            var output = (GdbTable)workspace.CreateTable(outputDatasetName.Name, fields, null, null, configKey);
            var copied = output.Data.Columns.Cast<DataColumn>().Where(c => !c.AutoIncrement)
                .Select(c => (to: c, from: input.FindField(c.ColumnName))).Where(p => p.from >= 0).ToList();
            foreach (DataRow from in input.Select(inputQueryFilter))
            {
                DataRow to = output.Data.NewRow();
                copied.ForEach(p => to[p.to] = GdbTable.Value(p.to, from[p.from]));
                output.Data.Rows.Add(to);
            }
            output.Workspace.Save();
            // The enumeration is always empty, whereas ArcObjects lists the rows it could not
            // convert; flushInterval is ignored.
            return new Items(new object[0]);
        }
    }

    /// <summary>
    /// A geodatabase file, or a shapefile folder when it has a loader and no file. Every opening
    /// of one file shares one workspace, which rereads the file when something else wrote it.
    /// </summary>
    internal sealed class Workspace : IWorkspace, IFeatureWorkspace, IWorkspaceEdit, IDatabaseCompact
    {
        private static readonly Dictionary<string, Workspace> Files = new Dictionary<string, Workspace>();
        internal readonly DataSet Data = new DataSet("Geodatabase");
        private readonly string file;
        private readonly Func<string, DataTable> load;
        private string written;

        internal Workspace(string file, Func<string, DataTable> load)
        {
            this.file = file;
            this.load = load;
        }

        internal static COMException Fail(string message)
        {
            return new COMException(message);
        }

        internal static Workspace OpenFile(string path, bool create)
        {
            path = Path.GetFullPath(path);
            if (!create && !File.Exists(path))
            {
                throw Fail("No personal geodatabase at " + path);
            }
            lock (Files)
            {
                if (create || !Files.TryGetValue(path, out Workspace workspace) || workspace.written != Stamp(path))
                {
                    workspace = new Workspace(path, null);
                    if (create)
                    {
                        workspace.Save();
                    }
                    else
                    {
                        try
                        {
                            workspace.Data.ReadXml(path, XmlReadMode.ReadSchema);
                        }
                        catch (Exception e)
                        {
                            throw Fail(path + " is not a personal geodatabase: " + e.Message);
                        }
                        workspace.written = Stamp(path);
                    }
                    Files[path] = workspace;
                }
                return workspace;
            }
        }

        private static string Stamp(string path)
        {
            var info = new FileInfo(path);
            return info.LastWriteTimeUtc.Ticks + ":" + info.Length;
        }

        internal void Save()
        {
            // A shapefile folder has no file, so nothing is written and stored rows or added
            // fields are lost when the table is loaded again, whereas ArcObjects writes edits back
            // to the shapefile.
            if (file != null)
            {
                Data.WriteXml(file, XmlWriteMode.WriteSchema);
                written = Stamp(file);
            }
        }

        public ITable OpenTable(string name)
        {
            if (load != null)
            {
                return new GdbTable(this, load(name));
            }
            if (!Data.Tables.Contains(name))
            {
                throw Fail("No table or feature class " + name + " in " + file);
            }
            return new GdbTable(this, Data.Tables[name]);
        }

        public IFeatureClass OpenFeatureClass(string name)
        {
            var table = (GdbTable)OpenTable(name);
            if (table.ShapeIndex < 0)
            {
                throw Fail(name + " is not a feature class");
            }
            return table;
        }

        public ITable CreateTable(string name, IFields fields, object clsid, object extClsid, string configKeyword)
        {
            if (Data.Tables.Contains(name))
            {
                throw Fail(name + " already exists in " + file);
            }
            var data = new DataTable(name);
            for (int i = 0; i < fields.FieldCount; i++)
            {
                data.Columns.Add(GdbTable.Column(fields.get_Field(i)));
            }
            Data.Tables.Add(data);
            Save();
            return new GdbTable(this, data);
        }

        public IFeatureClass CreateFeatureClass(string name, IFields fields, object clsid, object extClsid,
            esriFeatureType featureType, string shapeFieldName, string configKeyword)
        {
            return (GdbTable)CreateTable(name, fields, clsid, extClsid, configKeyword);
        }

        public IEnumDataset get_Datasets(esriDatasetType datasetType)
        {
            // A shapefile folder lists nothing, because its tables are loaded only by OpenTable
            // and never enter Data, whereas ArcObjects lists the folder's shapefiles and tables.
            return new Items(Tables(datasetType));
        }

        public IEnumDatasetName get_DatasetNames(esriDatasetType datasetType)
        {
            // The names have no WorkspaceName, whereas ArcObjects fills it with the workspace they
            // came from.
            return new Items(Tables(datasetType).Select(t => new TableNameClass { Name = t.Name }));
        }

        private IEnumerable<GdbTable> Tables(esriDatasetType type)
        {
            return Data.Tables.Cast<DataTable>().Select(t => new GdbTable(this, t))
                .Where(t => type == esriDatasetType.esriDTAny || (t.ShapeIndex >= 0) == (type == esriDatasetType.esriDTFeatureClass))
                .ToList();
        }

        public bool IsBeingEdited()
        {
            // There are no edit sessions here, so this is always false, whereas ArcObjects answers
            // true while an edit session is open.
            return false;
        }

        public bool CanCompact()
        {
            return file != null;
        }

        /// <summary>Rewrites the file from the tables held.</summary>
        public void Compact()
        {
            Save();
        }
    }

    /// <summary>A table or feature class: a feature class is a table with a geometry column.</summary>
    internal sealed class GdbTable : ITable, IFeatureClass, IDataset, IGeoDataset
    {
        private static readonly Regex Tokens = new Regex("'(?:[^']|'')*'|#[^#]*#|!=");
        internal readonly Workspace Workspace;
        internal readonly DataTable Data;

        internal GdbTable(Workspace workspace, DataTable data)
        {
            Workspace = workspace;
            Data = data;
        }

        public string Name => Data.TableName;

        public IFields Fields
        {
            get
            {
                var fields = new FieldsClass();
                foreach (DataColumn column in Data.Columns)
                {
                    fields.AddField(Field(column));
                }
                return fields;
            }
        }

        internal int ShapeIndex => Data.Columns.Cast<DataColumn>().ToList().FindIndex(IsShape);

        public esriGeometryType ShapeType =>
            (esriGeometryType)Enum.Parse(typeof(esriGeometryType), (string)Data.Columns[ShapeIndex].ExtendedProperties["GeometryType"]);

        public IEnvelope Extent
        {
            get
            {
                var box = new Nts.Envelope();
                foreach (DataRow row in Data.Rows)
                {
                    if (row[ShapeIndex] is string wkt)
                    {
                        box.ExpandToInclude(Shapes.ReadWkt(wkt).EnvelopeInternal);
                    }
                }
                return new Envelope(box);
            }
        }

        public int FindField(string name)
        {
            return Fields.FindField(name);
        }

        /// <summary>Matching rows in OID order, taken when the search is made.</summary>
        internal DataRow[] Select(IQueryFilter filter)
        {
            DataColumn oid = Data.Columns.Cast<DataColumn>().FirstOrDefault(c => c.AutoIncrement);
            return Data.Select(Sql(filter?.WhereClause), oid == null ? "" : "[" + oid.ColumnName + "]");
        }

        ICursor ITable.Search(IQueryFilter filter, bool recycling)
        {
            // Recycling is ignored: each row fetched is a new object holding its own copy of the
            // values, whereas an ArcObjects recycling cursor reuses one row object for every
            // fetch.
            return new GdbCursor(this, Select(filter));
        }

        IFeatureCursor IFeatureClass.Search(IQueryFilter filter, bool recycling)
        {
            return new GdbCursor(this, Select(filter));
        }

        public int RowCount(IQueryFilter filter)
        {
            return Select(filter).Length;
        }

        public int FeatureCount(IQueryFilter filter)
        {
            return RowCount(filter);
        }

        /// <summary>A new row with its OID; it joins the table when it is stored.</summary>
        public IRow CreateRow()
        {
            return new GdbRow(this, Data.NewRow());
        }

        public IFeature CreateFeature()
        {
            return new GdbRow(this, Data.NewRow());
        }

        public IFeature GetFeature(int id)
        {
            DataColumn oid = Data.Columns.Cast<DataColumn>().First(c => c.AutoIncrement);
            DataRow row = Data.Rows.Cast<DataRow>().FirstOrDefault(r => Equals(r[oid], id));
            if (row == null)
            {
                throw Workspace.Fail("No feature " + id + " in " + Name);
            }
            return new GdbRow(this, row);
        }

        public void AddField(IField field)
        {
            Data.Columns.Add(Column(field));
            Workspace.Save();
        }

        public bool CanDelete()
        {
            return true;
        }

        public void Delete()
        {
            Workspace.Data.Tables.Remove(Data);
            Workspace.Save();
        }

        /// <summary>Fails when a string is longer than its field or cannot be written to the file.</summary>
        internal void Check(object[] values)
        {
            for (int i = 0; i < values.Length; i++)
            {
                if (values[i] is string text)
                {
                    XmlConvert.VerifyXmlChars(text);
                    DataColumn column = Data.Columns[i];
                    int length = Field(column).Length;
                    if (length > 0 && text.Length > length)
                    {
                        throw Workspace.Fail("The value for " + column.ColumnName + " is longer than " + length + " characters: " + text);
                    }
                }
            }
        }

        internal static bool IsShape(DataColumn column)
        {
            return (string)column.ExtendedProperties["esriFieldType"] == esriFieldType.esriFieldTypeGeometry.ToString();
        }

        internal static FieldClass Field(DataColumn column)
        {
            var field = new FieldClass
            {
                Name = column.ColumnName,
                Type = (esriFieldType)Enum.Parse(typeof(esriFieldType), (string)column.ExtendedProperties["esriFieldType"])
            };
            if (column.ExtendedProperties["Length"] is string length)
            {
                field.Length = int.Parse(length, CultureInfo.InvariantCulture);
            }
            if (IsShape(column))
            {
                field.GeometryDef = new GeometryDefClass
                {
                    GeometryType = (esriGeometryType)Enum.Parse(typeof(esriGeometryType), (string)column.ExtendedProperties["GeometryType"]),
                    SpatialReference = column.ExtendedProperties["SRID"] is string code ? new GeographicCoordinateSystem(int.Parse(code, CultureInfo.InvariantCulture)) : null
                };
            }
            return field;
        }

        /// <summary>
        /// OID and integer fields hold int, doubles double, dates DateTime, strings and geometry
        /// (as WKT) string. The OID numbers rows from 1.
        /// </summary>
        internal static DataColumn Column(IField field)
        {
            esriFieldType type = field.Type;
            var column = new DataColumn(field.Name,
                type == esriFieldType.esriFieldTypeOID || type == esriFieldType.esriFieldTypeInteger ? typeof(int)
                : type == esriFieldType.esriFieldTypeDouble ? typeof(double)
                : type == esriFieldType.esriFieldTypeDate ? typeof(DateTime)
                : typeof(string));
            column.ExtendedProperties["esriFieldType"] = type.ToString();
            if (type == esriFieldType.esriFieldTypeString)
            {
                column.ExtendedProperties["Length"] = field.Length.ToString(CultureInfo.InvariantCulture);
            }
            if (type == esriFieldType.esriFieldTypeDate)
            {
                column.DateTimeMode = DataSetDateTime.Unspecified;
            }
            if (type == esriFieldType.esriFieldTypeOID)
            {
                column.AutoIncrement = true;
                column.AutoIncrementSeed = 1;
            }
            IGeometryDefEdit geometry = (field as IFieldEdit)?.GeometryDef;
            if (type == esriFieldType.esriFieldTypeGeometry && geometry != null)
            {
                column.ExtendedProperties["GeometryType"] = geometry.GeometryType.ToString();
                if (geometry.SpatialReference is GeographicCoordinateSystem system)
                {
                    column.ExtendedProperties["SRID"] = system.Code.ToString(CultureInfo.InvariantCulture);
                }
            }
            return column;
        }

        /// <summary>
        /// Converts a value to the column's type; text converts in the current culture, and empty
        /// text into a number or date field is null.
        /// </summary>
        internal static object Value(DataColumn column, object value)
        {
            if (value == null || value is DBNull)
            {
                return DBNull.Value;
            }
            if (value is IGeometry geometry)
            {
                return Shapes.ToWkt(geometry);
            }
            if (column.DataType != typeof(string) && value is string text && text.Trim().Length == 0)
            {
                return DBNull.Value;
            }
            return Convert.ChangeType(value, column.DataType, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Turns the code's where clause into DataTable.Select syntax: != becomes &lt;&gt;, and each
        /// #date# literal, written in the current culture, is rewritten in the invariant form that
        /// Select reads. Quoted strings are left alone; no clause selects every row.
        /// </summary>
        internal static string Sql(string where)
        {
            return where == null ? "" : Tokens.Replace(where, m =>
                m.Value == "!=" ? "<>"
                : m.Value[0] == '#' ? "#" + DateTime.Parse(m.Value.Trim('#'), CultureInfo.CurrentCulture).ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture) + "#"
                : m.Value);
        }
    }

    /// <summary>
    /// A row's own copy of its values: set_Value changes the copy, Store writes it to the table
    /// (adding a new row) and the table to the file.
    /// </summary>
    internal sealed class GdbRow : IFeature
    {
        private readonly GdbTable table;
        private readonly DataRow row;
        private readonly object[] values;

        internal GdbRow(GdbTable table, DataRow row)
        {
            this.table = table;
            this.row = row;
            values = row.ItemArray;
        }

        public IFields Fields => table.Fields;

        public IGeometry Shape
        {
            get => get_Value(table.ShapeIndex) as IGeometry;
            set => set_Value(table.ShapeIndex, value);
        }

        /// <summary>Every read makes a new geometry, so this is already a copy.</summary>
        public IGeometry ShapeCopy => Shape;

        public object get_Value(int index)
        {
            return values[index] is string wkt && GdbTable.IsShape(row.Table.Columns[index]) ? Shapes.FromNts(Shapes.ReadWkt(wkt)) : values[index];
        }

        /// <summary>A value the field cannot take fails as ArcObjects fails: with a COMException.</summary>
        public void set_Value(int index, object value)
        {
            try
            {
                values[index] = GdbTable.Value(row.Table.Columns[index], value);
            }
            catch (Exception e) when (!(e is COMException))
            {
                throw Workspace.Fail("Field " + index + " of " + row.Table.TableName + " cannot take " + value + ": " + e.Message);
            }
        }

        public void Store()
        {
            table.Check(values);
            row.ItemArray = values;
            if (row.RowState == DataRowState.Detached)
            {
                row.Table.Rows.Add(row);
            }
            table.Workspace.Save();
        }

        /// <summary>A row never stored is only dropped.</summary>
        public void Delete()
        {
            if (row.RowState != DataRowState.Detached)
            {
                row.Table.Rows.Remove(row);
                table.Workspace.Save();
            }
        }
    }

    /// <summary>Walks the rows found when it was made, skipping any deleted since.</summary>
    internal sealed class GdbCursor : ICursor, IFeatureCursor
    {
        private readonly GdbTable table;
        private readonly IEnumerator<DataRow> rows;

        internal GdbCursor(GdbTable table, IEnumerable<DataRow> rows)
        {
            this.table = table;
            this.rows = rows.ToList().GetEnumerator();
        }

        public IRow NextRow()
        {
            return NextFeature();
        }

        public IFeature NextFeature()
        {
            while (rows.MoveNext())
            {
                if (rows.Current.RowState != DataRowState.Detached)
                {
                    return new GdbRow(table, rows.Current);
                }
            }
            return null;
        }
    }

    internal sealed class SelectionSet : ISelectionSet
    {
        internal readonly GdbTable Table;
        internal readonly List<DataRow> Rows;

        internal SelectionSet(GdbTable table, IEnumerable<DataRow> rows)
        {
            Table = table;
            Rows = rows.ToList();
        }

        public int Count => Rows.Count;

        public void Search(IQueryFilter filter, bool recycling, out ICursor cursor)
        {
            cursor = new GdbCursor(Table, Table.Select(filter).Intersect(Rows));
        }

        /// <summary>The rows the filter selects, kept to those already selected when and is true.</summary>
        internal SelectionSet Select(IQueryFilter filter, bool and, bool justOne)
        {
            IEnumerable<DataRow> rows = Table.Select(filter);
            if (and)
            {
                rows = rows.Intersect(Rows);
            }
            return new SelectionSet(Table, justOne ? rows.Take(1) : rows);
        }
    }

    internal sealed class NameError : IFieldError
    {
        internal NameError(int index, esriFieldNameErrorType error)
        {
            FieldIndex = index;
            FieldError = error;
        }

        public int FieldIndex { get; }
        public esriFieldNameErrorType FieldError { get; }
    }

    /// <summary>The enumerations: each Next gives the following item, then null.</summary>
    internal sealed class Items : IEnumDataset, IEnumDatasetName, IEnumFieldError, IEnumInvalidObject
    {
        private readonly Queue<object> items;

        internal Items(IEnumerable<object> items)
        {
            this.items = new Queue<object>(items);
        }

        private object Next()
        {
            return items.Count > 0 ? items.Dequeue() : null;
        }

        IDataset IEnumDataset.Next() => (IDataset)Next();
        IDatasetName IEnumDatasetName.Next() => (IDatasetName)Next();
        IFieldError IEnumFieldError.Next() => (IFieldError)Next();
        IInvalidObjectInfo IEnumInvalidObject.Next() => (IInvalidObjectInfo)Next();
    }
}

// Stand-in for ArcObjects (ESRI.ArcGIS.Carto): only the members HObO calls, plus the map and
// feature selection the host stand-in uses. Layers and renderers are plain holders of what the
// code sets; selections and the dissolve run on the geodatabase tables of Geodatabase.cs.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;

namespace ESRI.ArcGIS.Carto
{
    public enum esriSelectionResultEnum
    {
        esriSelectionResultNew,
        esriSelectionResultAnd
    }

    public interface ILayer
    {
        string Name { get; set; }
        bool Visible { get; set; }
    }

    public interface IFeatureLayer : ILayer
    {
        IFeatureClass FeatureClass { get; set; }
        bool Selectable { get; set; }
    }

    public interface IFeatureRenderer
    {
    }

    public interface IGeoFeatureLayer : IFeatureLayer
    {
        IFeatureRenderer Renderer { get; set; }
    }

    public interface IFeatureSelection
    {
        ISelectionSet SelectionSet { get; set; }
        void SelectFeatures(IQueryFilter filter, esriSelectionResultEnum method, bool justOne);
        void Clear();
    }

    public interface IMap
    {
        int LayerCount { get; }
        void AddLayer(ILayer layer);
        ILayer get_Layer(int index);
        void DeleteLayer(ILayer layer);
        void ClearLayers();
    }

    public interface ISimpleRenderer
    {
        ISymbol Symbol { get; set; }
    }

    public interface IUniqueValueRenderer
    {
        int FieldCount { get; set; }
        ISymbol DefaultSymbol { get; set; }
        bool UseDefaultSymbol { get; set; }
        int ValueCount { get; }
        void set_Field(int index, string field);
        void AddValue(string value, string heading, ISymbol symbol);
        void set_Label(string value, string label);
        string get_Value(int index);
        ISymbol get_Symbol(string value);
        string get_Label(string value);
    }

    public interface IStandaloneTable
    {
        ITable Table { get; set; }
    }

    public interface ITableSelection
    {
        ISelectionSet SelectionSet { get; }
        void SelectRows(IQueryFilter filter, esriSelectionResultEnum method, bool justOne);
    }

    public interface IBasicGeoprocessor
    {
        ITable Dissolve(ITable inputTable, bool hasSelected, string dissolveField, string summaryFields, IDatasetName outputName);
    }

    /// <summary>
    /// Keeps the layers in a plain list in the order they are added. Unlike ArcObjects' Map,
    /// adding, deleting or clearing layers here raises no ItemAdded, ItemDeleted or other
    /// active-view event.
    /// </summary>
    public class Map : IMap
    {
        private readonly List<ILayer> layers = new List<ILayer>();

        public int LayerCount => layers.Count;

        public void AddLayer(ILayer layer)
        {
            layers.Add(layer);
        }

        public ILayer get_Layer(int index)
        {
            return layers[index];
        }

        public void DeleteLayer(ILayer layer)
        {
            layers.Remove(layer);
        }

        public void ClearLayers()
        {
            layers.Clear();
        }
    }

    public class MapClass : Map
    {
    }

    public class FeatureLayer : IGeoFeatureLayer, IFeatureSelection
    {
        private string name;
        private ISelectionSet selection;

        /// <summary>The feature class's name unless another is set.</summary>
        public string Name
        {
            get => name ?? (FeatureClass as IDataset)?.Name;
            set => name = value;
        }

        public bool Visible { get; set; } = true;
        public bool Selectable { get; set; } = true;
        public IFeatureClass FeatureClass { get; set; }
        public IFeatureRenderer Renderer { get; set; }

        public ISelectionSet SelectionSet
        {
            get => selection ?? (FeatureClass == null ? null : selection = Selections.Empty(FeatureClass));
            set => selection = value;
        }

        /// <summary>Selects the feature class's rows that match the where clause (all when it is empty).</summary>
        public void SelectFeatures(IQueryFilter filter, esriSelectionResultEnum method, bool justOne)
        {
            selection = Selections.Select(SelectionSet, filter, method, justOne);
        }

        public void Clear()
        {
            selection = null;
        }
    }

    /// <summary>A table seen through a selection; as an ITable it is the table itself.</summary>
    public class StandaloneTableClass : IStandaloneTable, ITableSelection, ITable
    {
        private ISelectionSet selection;

        public ITable Table { get; set; }

        public ISelectionSet SelectionSet => selection ?? (selection = Selections.Empty(Table));

        public void SelectRows(IQueryFilter filter, esriSelectionResultEnum method, bool justOne)
        {
            selection = Selections.Select(SelectionSet, filter, method, justOne);
        }

        public IFields Fields => Table.Fields;

        public int FindField(string name)
        {
            return Table.FindField(name);
        }

        public ICursor Search(IQueryFilter filter, bool recycling)
        {
            return Table.Search(filter, recycling);
        }

        public IRow CreateRow()
        {
            return Table.CreateRow();
        }

        public int RowCount(IQueryFilter filter)
        {
            return Table.RowCount(filter);
        }

        public void AddField(IField field)
        {
            Table.AddField(field);
        }
    }

    internal static class Selections
    {
        internal static ISelectionSet Empty(object table)
        {
            return new SelectionSet((GdbTable)table, new DataRow[0]);
        }

        internal static ISelectionSet Select(ISelectionSet current, IQueryFilter filter, esriSelectionResultEnum method, bool justOne)
        {
            return ((SelectionSet)current).Select(filter, method == esriSelectionResultEnum.esriSelectionResultAnd, justOne);
        }
    }

    /// <summary>
    /// Dissolve groups the rows (the selected ones when hasSelected) by one field and writes one
    /// row per value, ordered by value, into a new geodatabase table: OID, the dissolve field, then
    /// one field per "Statistic.Field" entry of summaryFields, named Min_, Max_, Ave_, SD_ or Cnt_
    /// plus the field name. Min and Max keep the field's type, Ave and SD are doubles (SD is the
    /// sample standard deviation, 0 for a single value), Cnt counts the non-null values.
    /// </summary>
    public class BasicGeoprocessorClass : IBasicGeoprocessor
    {
        private static readonly Dictionary<string, string> Prefixes = new Dictionary<string, string>
        {
            { "Minimum", "Min_" }, { "Maximum", "Max_" }, { "Average", "Ave_" }, { "StdDev", "SD_" }, { "Count", "Cnt_" }
        };

        public ITable Dissolve(ITable inputTable, bool hasSelected, string dissolveField, string summaryFields, IDatasetName outputName)
        {
            var source = inputTable as GdbTable ?? (GdbTable)((IStandaloneTable)inputTable).Table;
            IEnumerable<DataRow> rows = hasSelected && inputTable is ITableSelection selected
                ? ((SelectionSet)selected.SelectionSet).Rows
                : source.Data.Rows.Cast<DataRow>();
            var stats = summaryFields.Split(',').Select(s => s.Trim().Split('.'))
                .Select(s => (kind: s[0], field: source.FindField(s[1]), name: Prefixes[s[0]] + s[1])).ToList();
            var fields = new FieldsClass();
            fields.AddField(new FieldClass { Name = "OID", Type = esriFieldType.esriFieldTypeOID });
            fields.AddField(Renamed(source, source.FindField(dissolveField), dissolveField));
            foreach (var stat in stats)
            {
                fields.AddField(stat.kind == "Count" ? new FieldClass { Name = stat.name, Type = esriFieldType.esriFieldTypeInteger }
                    : stat.kind == "Minimum" || stat.kind == "Maximum" ? Renamed(source, stat.field, stat.name)
                    : new FieldClass { Name = stat.name, Type = esriFieldType.esriFieldTypeDouble });
            }
            var workspace = (IFeatureWorkspace)((IName)outputName.WorkspaceName).Open();
            var output = (GdbTable)workspace.CreateTable(outputName.Name, fields, null, null, "");
            int key = source.FindField(dissolveField);
            foreach (var group in rows.GroupBy(r => r[key]).OrderBy(g => g.Key.ToString(), StringComparer.Ordinal))
            {
                DataRow row = output.Data.NewRow();
                row[1] = group.Key;
                for (int i = 0; i < stats.Count; i++)
                {
                    var values = group.Select(r => r[stats[i].field]).Where(v => !(v is DBNull)).ToList();
                    row[i + 2] = Statistic(stats[i].kind, values) ?? DBNull.Value;
                }
                output.Data.Rows.Add(row);
            }
            output.Workspace.Save();
            return output;
        }

        private static FieldClass Renamed(GdbTable table, int index, string name)
        {
            FieldClass field = GdbTable.Field(table.Data.Columns[index]);
            field.Name = name;
            return field;
        }

        private static object Statistic(string kind, List<object> values)
        {
            if (kind == "Count")
            {
                return values.Count;
            }
            if (values.Count == 0)
            {
                return null;
            }
            if (kind == "Minimum" || kind == "Maximum")
            {
                return kind == "Minimum" ? values.Min() : values.Max();
            }
            List<double> numbers = values.Select(Convert.ToDouble).ToList();
            double mean = numbers.Average();
            if (kind == "Average")
            {
                return mean;
            }
            return numbers.Count < 2 ? 0.0 : Math.Sqrt(numbers.Sum(x => (x - mean) * (x - mean)) / (numbers.Count - 1));
        }
    }

    public class SimpleRenderer : ISimpleRenderer, IFeatureRenderer
    {
        public ISymbol Symbol { get; set; }
    }

    /// <summary>One symbol and label per value of the renderer's field.</summary>
    public class UniqueValueRenderer : IUniqueValueRenderer, IFeatureRenderer
    {
        private readonly List<string> values = new List<string>();
        private readonly Dictionary<string, ISymbol> symbols = new Dictionary<string, ISymbol>();
        private readonly Dictionary<string, string> labels = new Dictionary<string, string>();
        private string[] fields = new string[0];

        public int FieldCount
        {
            get => fields.Length;
            set => Array.Resize(ref fields, value);
        }

        public ISymbol DefaultSymbol { get; set; }
        public bool UseDefaultSymbol { get; set; }
        public int ValueCount => values.Count;

        public void set_Field(int index, string field)
        {
            fields[index] = field;
        }

        /// <summary>
        /// The heading argument is ignored. In ArcObjects it names the legend heading that the
        /// value is listed under.
        /// </summary>
        public void AddValue(string value, string heading, ISymbol symbol)
        {
            values.Add(value);
            symbols[value] = symbol;
        }

        public void set_Label(string value, string label)
        {
            labels[value] = label;
        }

        public string get_Value(int index)
        {
            return values[index];
        }

        public ISymbol get_Symbol(string value)
        {
            return symbols.TryGetValue(value, out ISymbol symbol) ? symbol : null;
        }

        public string get_Label(string value)
        {
            return labels.TryGetValue(value, out string label) ? label : null;
        }
    }
}

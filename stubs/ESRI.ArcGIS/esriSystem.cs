// Stand-in for ArcObjects (ESRI.ArcGIS.esriSystem): only the members HObO calls.
using System.Collections.Generic;

namespace ESRI.ArcGIS.esriSystem
{
    /// <summary>
    /// Only SetProperty is imitated: values are stored but never read back, unlike the ArcObjects
    /// property set, which also has GetProperty.
    /// </summary>
    public interface IPropertySet
    {
        void SetProperty(string name, object value);
    }

    public interface IName
    {
        object Open();
    }

    public interface IFileNames
    {
        void Add(string fileName);
    }

    public class PropertySet : IPropertySet
    {
        private readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        public void SetProperty(string name, object value)
        {
            properties[name] = value;
        }
    }

    public class FileNamesClass : IFileNames
    {
        internal readonly List<string> Names = new List<string>();

        public void Add(string fileName)
        {
            Names.Add(fileName);
        }
    }
}

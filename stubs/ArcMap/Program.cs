// Stands in for the host, ArcMap: starts with a map and a map document path and opens HObO's main window.
using System;
using System.IO;
using System.Windows.Forms;
using ESRI.ArcGIS.Carto;

namespace ArcMap
{
	static class Program
	{
		/// <summary>
		/// The map document path is the first argument, else HObO.mxd in the temp folder.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			string mxdfile = args.Length > 0 ? Path.GetFullPath(args[0]) : Path.Combine(Path.GetTempPath(), "HObO.mxd");
			Application.EnableVisualStyles();
			Application.Run(new ArcMapForm(new Map(), mxdfile));
		}
	}
}

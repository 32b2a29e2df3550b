using System;
using ESRI.ArcGIS.Geodatabase;
using System.IO;

namespace HObO
{
	public class HObODebug
	{
		private string pathname;

		public HObODebug()
		{
			pathname = Path.GetTempPath() + "HObOError.txt";
		}

		public void WriteError(string error)
		{
			// Any failure, including the message box, is swallowed so error reporting never raises
			// a new error.
			try
			{
				StreamWriter f = new StreamWriter(pathname, true);
				f.WriteLine("Error recorded at " + DateTime.Now.ToString());
				f.WriteLine(error);
				f.Close();
				System.Windows.Forms.MessageBox.Show("Error message written to " + pathname);
			}
			catch
			{
			}
		}
	}

	public class SiteObject
	{
		private string wellid;
		private string commonname;
		private bool iswellidobj;

		public SiteObject(string WellID, string CommonName, bool IsWellIDObject)
		{
			wellid = WellID;
			commonname = CommonName;
			iswellidobj = IsWellIDObject;
		}

		public SiteObject()
		{
			wellid = "";
			commonname = "";
			iswellidobj = false;
		}

		public override string ToString()
		{
			// Decides whether lists show the site by WellID or by common name.
			if (iswellidobj)
			{
				return this.wellid;
			}
			else
			{
				return this.commonname;
			}
		}

		public string WellID
		{
			get
			{
				return this.wellid;
			}
			set
			{
				this.wellid = value;
			}
		}

		public string CommonName
		{
			get
			{
				return this.commonname;
			}
			set
			{
				this.commonname = value;
			}
		}

		public bool IsWellIDObject
		{
			get
			{
				return this.iswellidobj;
			}
			set
			{
				this.iswellidobj = value;
			}
		}

		//This function builds a query filter for a well site
		public IQueryFilter GetQueryFilter()
		{
			IQueryFilter queryfilter = new QueryFilterClass();
			// Single quotes are doubled so an identifier containing an apostrophe stays one SQL
			// string literal in the where clause; a null WellID matches only an empty WellID.
			string safeid = this.wellid == null ? "" : this.wellid.Replace("'", "''");
			queryfilter.WhereClause = "WellID = '" + safeid + "'";
			return queryfilter;
		}


	}

	public class HObOLog
	{
		static StreamWriter str;

		public HObOLog()
		{
			string txtpath = Path.GetTempPath() + "HObOLog.txt";
			// The writer is opened in append mode once and shared by every HObOLog of the
			// process, so a second HObOLog writes to the file the first holds open.
			if (str == null)
				str = new StreamWriter(txtpath, true);
		}

		public void WriteLog(string LogText)
		{
			str.WriteLine(DateTime.Now.ToString());
			str.WriteLine(LogText);
			// Flushing after each entry keeps the log current on disk even though the writer is
			// never closed.
			str.Flush();
		}

		public void WriteUpdate(HObOTableType TableType, string ID, string FieldName,
			string OldValue, string NewValue)
		{
			string logtext = "";

			if (TableType == HObOTableType.Site)
			{
				logtext = "\tSite " + ID + " updated field " + FieldName
					+ " from " + OldValue + " to " + NewValue + ".";
			}
			else
			{
				logtext = "\tWL " + ID + " updated field " + FieldName
					+ " from " + OldValue + " to " + NewValue + ".";
			}

			// Entries are tab-indented with no timestamp, so they read as detail under the last
			// WriteLog header.
			str.WriteLine(logtext);
			str.Flush();
		}

		public void DeleteWL(string UID)
		{
			string logtext = "\tWL record " + UID + " deleted.";
			str.WriteLine(logtext);
			str.Flush();
		}

		public void DeleteSite(string Wellid)
		{
			string logtext = "\tWell site " + Wellid + " deleted.";
			str.WriteLine(logtext);
			str.Flush();
		}

		public void AddWL(string UID)
		{
			string logtext = "\tWL record " + UID + " added.";
			str.WriteLine(logtext);
			str.Flush();
		}

		public void AddSite(string Wellid)
		{
			string logtext = "\tWell site " + Wellid + " added.";
			str.WriteLine(logtext);
			str.Flush();
		}
	}
}

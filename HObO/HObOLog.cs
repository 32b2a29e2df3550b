using System;
using System.IO;

namespace HObO
{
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

/*
 * Appends free text with a timestamp, and one-line records of site and water-level edits,
 * deletions and additions, to a log file in the temp folder; each call flushes at once, so entries
 * reach the file while the writer stays open.
 */
using System;
using System.IO;

namespace HObO
{
	public class HObOLog
	{
		static StreamWriter writer;

		public HObOLog()
		{
			string txtpath = Path.GetTempPath() + "HObOLog.txt";
			// The writer is opened in append mode once and shared by every HObOLog of the
			// process, so a second HObOLog writes to the file the first holds open.
			if (writer == null)
				writer = new StreamWriter(txtpath, true);
		}

		/// <summary>
		/// Only this method writes a timestamp; the record methods below write tab-indented lines
		/// with no time of their own.
		/// </summary>
		public void WriteLog(string LogText)
		{
			writer.WriteLine(DateTime.Now.ToString());
			writer.WriteLine(LogText);
			writer.Flush();
		}

		public void WriteUpdate(HObOTableType TableType, string ID, string FieldName,
			string OldValue, string NewValue)
		{
			string logtext = "";

			// Any table type other than Site is logged as a WL record.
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

			writer.WriteLine(logtext);
			writer.Flush();
		}

		public void DeleteWL(string UID)
		{
			string logtext = "\tWL record " + UID + " deleted.";
			writer.WriteLine(logtext);
			writer.Flush();
		}

		public void DeleteSite(string Wellid)
		{
			string logtext = "\tWell site " + Wellid + " deleted.";
			writer.WriteLine(logtext);
			writer.Flush();
		}

		public void AddWL(string UID)
		{
			string logtext = "\tWL record " + UID + " added.";
			writer.WriteLine(logtext);
			writer.Flush();
		}

		public void AddSite(string Wellid)
		{
			string logtext = "\tWell site " + Wellid + " added.";
			writer.WriteLine(logtext);
			writer.Flush();
		}
	}
}

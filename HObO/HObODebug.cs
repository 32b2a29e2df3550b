/*
 * Appends a timestamped error text to a file in the temp folder, then tells the user its path.
 */
using System;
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
			// Any failure here is silently ignored.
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
}

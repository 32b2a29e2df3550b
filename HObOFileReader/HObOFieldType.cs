/*
 * Records one column's inferred type, greatest value length and header name, which the text file
 * reader builds and widens row by row as it checks the file's values.
 */
using System;
using System.Windows.Forms;

namespace HObOFileReader
{
	/// <summary>
    /// Field Type indicator
    /// </summary>
		public enum FieldType
		{
			Date = 0,
			Double = 1,
			Int = 2,
			String = 3,
			/// <summary>
			/// Unknown marks a column whose values so far were all empty.
			/// </summary>
			Unknown = -1
		}

    /// <summary>
    /// Object output spec for the text file parser
    /// </summary>
    public class HObOFieldType
    {
        private FieldType ftype;
        private int maxwidth;
        private string fieldname;
        public HObOFieldType()
        {
            // Starting at int.MinValue lets any first measured length, even zero, replace the
            // width.
            this.maxwidth = int.MinValue;
            this.ftype = FieldType.Unknown;
        }
        public FieldType FieldType
        {
            get{return this.ftype;}
            set{this.ftype = value;}
        }
        public int MaxFieldWidth
        {
            get{return this.maxwidth;}
            set{this.maxwidth = value;}
        }
        public string FieldName
        {
            get{return this.fieldname;}
            set{this.fieldname = value;}
        }
    }
}

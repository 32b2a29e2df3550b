using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Collections.Specialized;


namespace HObOFileReader
{
    /// <summary>
    /// Class to read a text file and parse it
    /// </summary>
    public class HObOTextFileReader
    {
        private string filename;
        private char seperator;
        private ArrayList fieldlist;
        private StreamReader instr;
        private ArrayList fieldtypes;

        /// <summary>
        /// Constructor with the text file name and seperator
        /// </summary>
        /// <param name="TextFileName">the full name of the text file</param>
        /// <param name="Seperator">the seperator character in the text file (not allowed in fields!)</param>
        public HObOTextFileReader(string TextFileName, string Seperator)
        {
            try
            {
                this.filename = TextFileName;
                char[] sep = Seperator.ToCharArray();
                // Only the first character of Seperator is used. An empty string fails here and
                // ends up in the message box.
                this.seperator = sep[0];

                this.fieldlist = new ArrayList();

                this.instr = new StreamReader(this.filename);
                string tmpstr = this.instr.ReadLine();
                string[] arrfields = tmpstr.Split(this.seperator);
                // Header names lose surrounding double quotes, so HasField and row keys use the
                // unquoted names.
                foreach(string apart in arrfields)
                    fieldlist.Add(apart.Trim(new Char[]{'\"'}));

                // check field types
                {
                    // Typing uses the first row to fix the column order and names. If the file has
                    // no data rows, lst is null and the loop below throws.
                    ListDictionary lst = this.GetRow();
                    this.fieldtypes = new ArrayList();
                    {
                        int i = 0;
                        // The index i relies on ListDictionary enumerating in insertion order,
                        // which matches fieldlist order.
                        foreach (DictionaryEntry de in lst)
                        {
                            HObOFieldType aFT = this.GetFieldType(de.Value.ToString());
                            aFT.FieldName = this.fieldlist[i].ToString();
                            fieldtypes.Add(aFT);
                            i++;
                        }
                        // The first row is merged again here. Merging a value with its own type
                        // leaves the type unchanged, so this repeat does no harm.
                        while (lst != null)
                        {
                            i = 0;
                            foreach (DictionaryEntry de in lst)
                            {
                                fieldtypes[i] = this.GetFieldType(de.Value.ToString(), 
                                    (HObOFieldType)fieldtypes[i]);
                                i++;
                            }
                            // A blank line, end of file or a malformed line makes GetRow return
                            // null, so typing stops there and later lines are never examined.
                            lst = this.GetRow();
                        }
                        // The file is reopened so callers' GetRow calls start at the first data
                        // line rather than at end of file.
                        this.instr.Close();
                        this.instr = new StreamReader(this.filename);
                        tmpstr = this.instr.ReadLine(); // skip the header row
                    }
                }
            }
            catch (Exception exp)
            {
                // The file is released at once; later GetRow calls read nothing, as at its end.
                if (this.instr != null)
                {
                    this.instr.Close();
                    this.instr = StreamReader.Null;
                }
                MessageBox.Show(exp.Message + "\n" + exp.Source + "\n" + exp.TargetSite + "\n" + exp.StackTrace,
                    ".NET Error: ",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// NOT RECOMMENDED: destructor closes the file automatically
        /// </summary>
        ~HObOTextFileReader()
        {
            if (this.instr != null)
                this.instr.Close();
        }

        /// <summary>
        /// return true if the field name is in the text file's header row
        /// </summary>
        /// <param name="FieldName">the field name</param>
        /// <returns>true if the field exists in the text file</returns>
        public bool HasField(string FieldName)
        {
            // The match is case-sensitive and compares against the quote-trimmed header names.
            return this.fieldlist.Contains(FieldName);
        }

        /// <summary>
        /// returns the next line from the text file as a listdictionary
        /// </summary>
        /// <returns>the next line of from the file as a listdictionary or null</returns>
        public ListDictionary GetRow()
        {
            ListDictionary ld;
            try
            {
                ld = new ListDictionary();

                string tmpstr = this.instr.ReadLine();
                // Reading stops at the first empty or whitespace-only line, even if data follows
                // it.
                if (tmpstr != null && tmpstr.Trim().Length > 0)
                {
                    // A plain split with no quote handling, so a separator inside a quoted value
                    // produces an extra column and is reported as malformed.
                    string[] values = tmpstr.Split(this.seperator);
                    if (this.fieldlist.Count != values.Length)
                    {
                        // create log file and open it
                        string logfile = Path.GetTempPath() + "HObOTextFileReaderError.txt";
                        StreamWriter errout = new StreamWriter(logfile, true);
                        string errstr = "Error on " + DateTime.Now.ToString() + " for file " + this.filename + "\n";
                        errstr += "FieldList count = " + this.fieldlist.Count.ToString() + "\n";
                        for (int i = 0; i < this.fieldlist.Count; i++)
                            errstr += this.fieldlist[i].ToString() + "\n";
                        errstr += "Values count = " + values.Length.ToString() + "\n";
                        for (int i = 0; i < values.Length; i++)
                            errstr += values[i] + "\n";
                        errout.WriteLine(errstr);
                        errout.Close();

                        // after writing the file, throw an exception
                        throw new FormatException();
                    }

                    // add the row values to the listdictionary
                    for (int i = 0; i < this.fieldlist.Count; i++)
                        ld.Add(this.fieldlist[i], values[i].Trim(new Char[]{'\"'}));
                    return ld;
                }
                else
                    return null;
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message + "\n" + exp.Source + "\n" + exp.TargetSite + "\n" + exp.StackTrace,
                    ".NET Error: ",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return null;
            }
        }

        /// <summary>
        /// returns the field list (for debugging, error checking, etc.)
        /// </summary>
        /// <returns>the field list</returns>
        public ArrayList FieldList()
        {
            return this.fieldlist;
        }

        /// <summary>
        /// determine the field type, updating the length if longer than the last pass
        /// </summary>
        /// <param name="testval">the string to determine the field type</param>
        /// <param name="oldfieldtype">the previous field type</param>
        /// <returns>the updated field type</returns>
        private HObOFieldType GetFieldType(string testval, HObOFieldType oldfieldtype)
        {
            // The width is updated before the String shortcut, so text columns still track their
            // longest value.
            if (testval.Length > oldfieldtype.MaxFieldWidth)
                oldfieldtype.MaxFieldWidth = testval.Length;
            if (oldfieldtype.FieldType == FieldType.String)
                return oldfieldtype;
            HObOFieldType aFT = this.GetFieldType(testval);
            if (aFT.FieldType == FieldType.String)
            {
                oldfieldtype.FieldType = FieldType.String;
                return oldfieldtype;
            }
            if (oldfieldtype.FieldType == aFT.FieldType)
                return oldfieldtype;
            // Int and Double merge to Double, e.g. "3" then "2.5" gives Double.
            if ((oldfieldtype.FieldType == FieldType.Int && aFT.FieldType == FieldType.Double) ||
                (oldfieldtype.FieldType == FieldType.Double && aFT.FieldType == FieldType.Int))
            {
                oldfieldtype.FieldType = FieldType.Double;
                return oldfieldtype;
            }
            // Unknown comes from empty values, so blank cells never demote a numeric column.
            if ((oldfieldtype.FieldType == FieldType.Unknown && aFT.FieldType == FieldType.Int) ||
                (oldfieldtype.FieldType == FieldType.Int && aFT.FieldType == FieldType.Unknown))
            {
                oldfieldtype.FieldType = FieldType.Int;
                return oldfieldtype;
            }
            if ((oldfieldtype.FieldType == FieldType.Unknown && aFT.FieldType == FieldType.Double) ||
                (oldfieldtype.FieldType == FieldType.Double && aFT.FieldType == FieldType.Unknown))
            {
                oldfieldtype.FieldType = FieldType.Double;
                return oldfieldtype;
            }
            // Blank cells don't demote a date column either.
            if ((oldfieldtype.FieldType == FieldType.Unknown && aFT.FieldType == FieldType.Date) ||
                (oldfieldtype.FieldType == FieldType.Date && aFT.FieldType == FieldType.Unknown))
            {
                oldfieldtype.FieldType = FieldType.Date;
                return oldfieldtype;
            }
            // Any other mix ends as String, including Date with Int or Double.
            oldfieldtype.FieldType = FieldType.String;
            return oldfieldtype;
        }

        /// <summary>
        /// determine the field type
        /// </summary>
        /// <param name="testval">the string to determine the field type</param>
        /// <returns>the new field type</returns>
        private HObOFieldType GetFieldType(string testval)
        {
            HObOFieldType aFT = new HObOFieldType();
            // An empty value stays Unknown and keeps the MinValue width.
            if (testval.Length == 0)
                return aFT;

            aFT.MaxFieldWidth = testval.Length;
            // The Double attempt needs a '.' after the first character, so ".5" skips it, fails
            // Int, and is tried as a date. Parsing uses the current culture.
            if (testval.IndexOf('.') > 0)
            {
                try
                {
                    Convert.ToDouble(testval);
                    aFT.FieldType = FieldType.Double;
                    return aFT;
                }
                catch (Exception) {}
            }
            try
            {
                // Whole numbers beyond the Int32 range fail here and fall through to the date
                // test, then String.
                Convert.ToInt32(testval);
                aFT.FieldType = FieldType.Int;
                return aFT;
            }
            catch (Exception) { }
            try
            {
                Convert.ToDateTime(testval);
                aFT.FieldType = FieldType.Date;
                return aFT;
            }
            catch (Exception) { }
            aFT.FieldType = FieldType.String;
            return aFT;
        }
        public ArrayList FieldTypes()
        {
            return this.fieldtypes;
        }
    }
}

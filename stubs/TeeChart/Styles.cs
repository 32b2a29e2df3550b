// Stand-in for the TeeChart series styles (Steema.TeeChart.Styles): only the members HObO calls.
namespace Steema.TeeChart.Styles
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;

    /// <summary>
    /// One series of the chart. Its points are read from the rows of DataSource, taking X and Y
    /// from the columns named by XValues.DataMember and YValues.DataMember. They are read once,
    /// the first time they are needed after the source or a member changed, and then kept.
    /// </summary>
    public abstract class Series
    {
        private DataView dataSource;
        private bool stale = true;

        protected Series()
        {
            this.XValues = new ValueList(this);
            this.YValues = new ValueList(this);
            this.Title = "";
        }

        public DataView DataSource
        {
            get { return this.dataSource; }
            set
            {
                this.dataSource = value;
                this.stale = true;
            }
        }

        public ValueList XValues { get; }

        public ValueList YValues { get; }

        public Color Color { get; set; }

        public string Title { get; set; }

        /// <summary>Number of points read from DataSource.</summary>
        public int Count
        {
            get
            {
                this.Fill();
                return this.XValues.Values.Count;
            }
        }

        internal void Invalidate()
        {
            this.stale = true;
        }

        /// <summary>Reads the points from DataSource if anything changed since the last read.</summary>
        internal void Fill()
        {
            if (!this.stale)
            {
                return;
            }
            this.XValues.Values.Clear();
            this.YValues.Values.Clear();
            if (this.dataSource != null)
            {
                for (int i = 0; i < this.dataSource.Count; i++)
                {
                    DataRowView row = this.dataSource[i];
                    this.XValues.Values.Add(this.XValues.Read(row, i));
                    this.YValues.Values.Add(this.YValues.Read(row, i));
                }
            }
            this.stale = false;
        }
    }

    /// <summary>A series drawn as a line through its points in the order of X.</summary>
    public class Line : Series
    {
    }

    /// <summary>A series drawn as a mark at each point.</summary>
    public class Points : Series
    {
    }

    /// <summary>
    /// The X or Y values of a series. A missing or null cell is NaN and is not drawn; with no
    /// DataMember the row's position is the value; DateTime values are kept as OLE dates.
    /// </summary>
    public class ValueList
    {
        private readonly Series owner;
        private string dataMember = "";
        private bool dateTime;

        internal ValueList(Series owner)
        {
            this.owner = owner;
        }

        public string DataMember
        {
            get { return this.dataMember; }
            set
            {
                this.dataMember = value ?? "";
                this.owner.Invalidate();
            }
        }

        public bool DateTime
        {
            get { return this.dateTime; }
            set
            {
                this.dateTime = value;
                this.owner.Invalidate();
            }
        }

        public double this[int index]
        {
            get
            {
                this.owner.Fill();
                return this.Values[index];
            }
        }

        internal List<double> Values { get; } = new List<double>();

        internal double Read(DataRowView row, int position)
        {
            if (this.dataMember.Length == 0)
            {
                return position;
            }
            object value = row[this.dataMember];
            if (value == null || value is DBNull)
            {
                return double.NaN;
            }
            if (this.dateTime)
            {
                return Convert.ToDateTime(value).ToOADate();
            }
            return Convert.ToDouble(value);
        }
    }
}

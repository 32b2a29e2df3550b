// Stand-in for the TeeChart chart control (Steema.TeeChart): only the members HObO calls.
namespace Steema.TeeChart
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using Steema.TeeChart.Styles;

    /// <summary>
    /// A chart of its series: Line series as lines, Points series as marks, each in its colour,
    /// scaled to the data, with a left and a bottom axis and the series titles as a legend.
    /// </summary>
    public class TChart : Control
    {
        private const int Pad = 8;

        public TChart()
        {
            this.Series = new SeriesCollection(this);
            this.Zoom = new Zoom(this);
            this.BackColor = Color.White;
            this.DoubleBuffered = true;
            this.ResizeRedraw = true;
        }

        public SeriesCollection Series { get; }

        public Zoom Zoom { get; }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            Font font = this.Font;
            bool dates = false;
            double x0 = double.MaxValue, x1 = double.MinValue, y0 = double.MaxValue, y1 = double.MinValue;
            for (int s = 0; s < this.Series.Count; s++)
            {
                Series series = this.Series[s];
                dates |= series.XValues.DateTime;
                for (int i = 0; i < series.Count; i++)
                {
                    double x = series.XValues[i], y = series.YValues[i];
                    if (double.IsNaN(x) || double.IsNaN(y))
                    {
                        continue;
                    }
                    x0 = Math.Min(x0, x);
                    x1 = Math.Max(x1, x);
                    y0 = Math.Min(y0, y);
                    y1 = Math.Max(y1, y);
                }
            }
            if (x0 > x1)
            {
                x0 = 0;
                x1 = 1;
                y0 = 0;
                y1 = 1;
            }
            if (x1 - x0 < 1e-9)
            {
                x0 -= 1;
                x1 += 1;
            }
            if (y1 - y0 < 1e-9)
            {
                y0 -= 1;
                y1 += 1;
            }
            double yPad = (y1 - y0) * 0.05;
            y0 -= yPad; y1 += yPad;

            // Legend on the right, one line per series with its mark.
            int lineH = font.Height + 2;
            int legendW = 0;
            for (int s = 0; s < this.Series.Count; s++)
            {
                legendW = Math.Max(legendW, (int)g.MeasureString(this.Series[s].Title, font).Width + 28);
            }
            double[] yTicks = Ticks(y0, y1, 6);
            double[] xTicks = Ticks(x0, x1, Math.Max(2, this.Width / 110));
            int yLabelW = 0;
            foreach (double t in yTicks)
            {
                yLabelW = Math.Max(yLabelW, (int)g.MeasureString(Label(t, false), font).Width);
            }
            Rectangle plot = new Rectangle(Pad + yLabelW + 4, Pad,
                this.Width - 2 * Pad - yLabelW - 4 - (legendW > 0 ? legendW + Pad : 0),
                this.Height - 2 * Pad - lineH - 4);
            if (plot.Width < 10 || plot.Height < 10)
            {
                return;
            }
            Func<double, float> px = x => (float)(plot.Left + (x - x0) / (x1 - x0) * plot.Width);
            Func<double, float> py = y => (float)(plot.Bottom - (y - y0) / (y1 - y0) * plot.Height);

            using (Pen grid = new Pen(Color.Gainsboro))
            using (Brush text = new SolidBrush(this.ForeColor))
            {
                foreach (double t in yTicks)
                {
                    float y = py(t);
                    g.DrawLine(grid, plot.Left, y, plot.Right, y);
                    string label = Label(t, false);
                    SizeF size = g.MeasureString(label, font);
                    g.DrawString(label, font, text, plot.Left - 4 - size.Width, y - size.Height / 2);
                }
                foreach (double t in xTicks)
                {
                    float x = px(t);
                    g.DrawLine(grid, x, plot.Top, x, plot.Bottom);
                    string label = Label(t, dates);
                    SizeF size = g.MeasureString(label, font);
                    float left = Math.Max(0, Math.Min(this.Width - size.Width, x - size.Width / 2));
                    g.DrawString(label, font, text, left, plot.Bottom + 4);
                }
                g.DrawRectangle(Pens.Gray, plot);

                Region clip = g.Clip;
                g.SetClip(plot);
                for (int s = 0; s < this.Series.Count; s++)
                {
                    DrawSeries(g, this.Series[s], px, py);
                }
                g.Clip = clip;

                int ly = plot.Top;
                int lx = plot.Right + Pad;
                for (int s = 0; s < this.Series.Count; s++)
                {
                    Series series = this.Series[s];
                    using (Pen pen = new Pen(ColorOf(series), 2))
                    using (Brush brush = new SolidBrush(ColorOf(series)))
                    {
                        int my = ly + lineH / 2;
                        if (series is Line)
                        {
                            g.DrawLine(pen, lx, my, lx + 20, my);
                        }
                        else
                        {
                            g.FillRectangle(brush, lx + 7, my - 3, 7, 7);
                        }
                    }
                    g.DrawString(series.Title, font, text, lx + 24, ly);
                    ly += lineH;
                }
            }
        }

        private static void DrawSeries(Graphics g, Series series, Func<double, float> px, Func<double, float> py)
        {
            List<PointF> points = new List<PointF>();
            for (int i = 0; i < series.Count; i++)
            {
                double x = series.XValues[i], y = series.YValues[i];
                if (!double.IsNaN(x) && !double.IsNaN(y))
                {
                    points.Add(new PointF(px(x), py(y)));
                }
            }
            Color color = ColorOf(series);
            if (series is Line)
            {
                points.Sort((a, b) => a.X.CompareTo(b.X));
                if (points.Count > 1)
                {
                    using (Pen pen = new Pen(color, 1.5f))
                    {
                        g.DrawLines(pen, points.ToArray());
                    }
                }
            }
            else
            {
                using (Brush brush = new SolidBrush(color))
                {
                    foreach (PointF p in points)
                    {
                        g.FillRectangle(brush, p.X - 3, p.Y - 3, 7, 7);
                    }
                }
            }
        }

        /// <summary>
        /// A series with no colour set is drawn black in this stub, whereas TeeChart gives each
        /// series a colour from its palette.
        /// </summary>
        private static Color ColorOf(Series series)
        {
            return series.Color.IsEmpty ? Color.Black : series.Color;
        }

        private static string Label(double value, bool date)
        {
            return date ? DateTime.FromOADate(value).ToString("d") : value.ToString("G6");
        }

        /// <summary>Round tick values (1, 2 or 5 times a power of ten) inside [lo, hi].</summary>
        private static double[] Ticks(double lo, double hi, int wanted)
        {
            double raw = (hi - lo) / wanted;
            double mag = Math.Pow(10, Math.Floor(Math.Log10(raw)));
            double step = raw / mag < 2 ? 2 * mag : raw / mag < 5 ? 5 * mag : 10 * mag;
            List<double> ticks = new List<double>();
            for (double t = Math.Ceiling(lo / step) * step; t <= hi + step * 1e-6; t += step)
            {
                ticks.Add(Math.Abs(t) < step * 1e-9 ? 0 : t);
            }
            return ticks.ToArray();
        }
    }

    /// <summary>The series of a chart, drawn in the order they were added.</summary>
    public class SeriesCollection
    {
        private readonly TChart chart;
        private readonly List<Series> items = new List<Series>();

        internal SeriesCollection(TChart chart)
        {
            this.chart = chart;
        }

        public int Count
        {
            get { return this.items.Count; }
        }

        public Series this[int index]
        {
            get { return this.items[index]; }
        }

        public void Add(Series series)
        {
            this.items.Add(series);
            this.chart.Invalidate();
        }

        public void RemoveAllSeries()
        {
            this.items.Clear();
            this.chart.Invalidate();
        }
    }

    /// <summary>The chart's zoom. The stand-in never zooms, so Undo only redraws at full extent.</summary>
    public class Zoom
    {
        private readonly TChart chart;

        internal Zoom(TChart chart)
        {
            this.chart = chart;
        }

        public void Undo()
        {
            this.chart.Invalidate();
        }
    }
}

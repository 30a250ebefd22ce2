// Stand-in del controllo grafico commerciale C1Chart (namespace C1.Win.C1Chart), che nessun
// registro qui distribuisce. E' scritto dai suoi chiamanti (BlackBox4Chart.BlackBoxChart) e ha solo
// i membri che questi usano. Non e' un Control e non apre finestre: disegna le serie ricevute come
// linee (e punti) su assi scalati ai dati, in una bitmap della misura chiesta, e la salva con
// System.Drawing nel formato chiesto; un formato senza codificatore (Wmf, Emf, Exif) e' salvato in
// PNG, come fa GDI+. Niente testo sul grafico.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace C1.Win.C1Chart
{
    public enum LinePatternEnum { None, Solid, Dash }

    public enum SymbolShapeEnum { None, Dot, Box }

    public class C1Chart : IDisposable
    {
        private readonly ChartGroups _chartGroups = new ChartGroups();

        public ChartGroups ChartGroups { get { return _chartGroups; } }

        public bool UseAntiAliasedGraphics { get; set; }

        public void SaveImage(string fileName, ImageFormat imageFormat, Size size)
        {
            using (Bitmap bitmap = new Bitmap(size.Width, size.Height, PixelFormat.Format24bppRgb))
            {
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    Draw(graphics, size);
                }
                bitmap.Save(fileName, HasEncoder(imageFormat) ? imageFormat : ImageFormat.Png);
            }
        }

        /// <summary>
        /// Empty body: this stub holds nothing to release, whereas Dispose on the real control
        /// releases the control and its resources.
        /// </summary>
        public void Dispose()
        {
        }

        private static bool HasEncoder(ImageFormat imageFormat)
        {
            foreach (ImageCodecInfo codec in ImageCodecInfo.GetImageEncoders())
            {
                if (codec.FormatID == imageFormat.Guid)
                {
                    return true;
                }
            }
            return false;
        }

        private void Draw(Graphics graphics, Size size)
        {
            graphics.Clear(Color.White);
            graphics.SmoothingMode = UseAntiAliasedGraphics ? SmoothingMode.AntiAlias : SmoothingMode.None;

            // Gli assi partono da zero e arrivano al passo tondo che supera i dati
            double xMin = 0, xMax = 0, yMin = 0, yMax = 0;
            List<ChartDataSeries> seriesList = _chartGroups[0].ChartData.SeriesList.Items;
            foreach (ChartDataSeries series in seriesList)
            {
                for (int i = 0; i < series.Count; i++)
                {
                    if (series.IsFinite(i))
                    {
                        xMin = Math.Min(xMin, series.X.Data[i]);
                        xMax = Math.Max(xMax, series.X.Data[i]);
                        yMin = Math.Min(yMin, series.Y.Data[i]);
                        yMax = Math.Max(yMax, series.Y.Data[i]);
                    }
                }
            }
            double xStep = Scale(ref xMin, ref xMax);
            double yStep = Scale(ref yMin, ref yMax);

            int left = Math.Max(2, size.Width / 10), bottom = Math.Max(2, size.Height / 10);
            int right = Math.Max(2, size.Width / 40), top = Math.Max(2, size.Height / 40);
            Rectangle plot = new Rectangle(left, top, Math.Max(1, size.Width - left - right), Math.Max(1, size.Height - top - bottom));
            Func<double, float> toX = x => (float)(plot.Left + (x - xMin) / (xMax - xMin) * plot.Width);
            Func<double, float> toY = y => (float)(plot.Bottom - (y - yMin) / (yMax - yMin) * plot.Height);

            using (Pen grid = new Pen(Color.Gainsboro))
            {
                for (double x = xMin + xStep; x < xMax - xStep / 2; x += xStep)
                {
                    graphics.DrawLine(grid, toX(x), plot.Top, toX(x), plot.Bottom);
                }
                for (double y = yMin + yStep; y < yMax - yStep / 2; y += yStep)
                {
                    graphics.DrawLine(grid, plot.Left, toY(y), plot.Right, toY(y));
                }
            }
            graphics.DrawRectangle(Pens.Black, plot);

            graphics.SetClip(plot);
            foreach (ChartDataSeries series in seriesList)
            {
                List<PointF> points = new List<PointF>();
                for (int i = 0; i < series.Count; i++)
                {
                    if (series.IsFinite(i))
                    {
                        points.Add(new PointF(toX(series.X.Data[i]), toY(series.Y.Data[i])));
                    }
                }
                if (series.LineStyle.Pattern != LinePatternEnum.None && points.Count > 1)
                {
                    using (Pen pen = new Pen(series.LineStyle.Color))
                    {
                        pen.DashStyle = series.LineStyle.Pattern == LinePatternEnum.Dash ? DashStyle.Dash : DashStyle.Solid;
                        graphics.DrawLines(pen, points.ToArray());
                    }
                }
                if (series.SymbolStyle.Shape != SymbolShapeEnum.None)
                {
                    using (Brush brush = new SolidBrush(series.SymbolStyle.Color))
                    {
                        float half = series.SymbolStyle.Size / 2f;
                        foreach (PointF point in points)
                        {
                            RectangleF box = new RectangleF(point.X - half, point.Y - half, series.SymbolStyle.Size, series.SymbolStyle.Size);
                            if (series.SymbolStyle.Shape == SymbolShapeEnum.Dot)
                            {
                                graphics.FillEllipse(brush, box);
                            }
                            else
                            {
                                graphics.FillRectangle(brush, box);
                            }
                        }
                    }
                }
            }
        }

        // Allarga [min, max] ai multipli di un passo 1, 2 o 5 x 10^n, circa otto passi; rende il passo
        private static double Scale(ref double min, ref double max)
        {
            if (max <= min)
            {
                max = min + 1;
            }
            double rough = (max - min) / 8;
            double power = Math.Pow(10, Math.Floor(Math.Log10(rough)));
            double step = (rough <= power ? 1 : rough <= 2 * power ? 2 : rough <= 5 * power ? 5 : 10) * power;
            min = Math.Floor(min / step) * step;
            max = Math.Ceiling(max / step) * step;
            return step;
        }
    }

    public class ChartGroups
    {
        /// <summary>
        /// Only index 0 exists, so ChartGroups[1] throws IndexOutOfRangeException here, while the
        /// real C1Chart has two chart groups; SaveImage likewise draws group 0 alone.
        /// </summary>
        private readonly ChartGroup[] _groups = { new ChartGroup() };

        public ChartGroup this[int index] { get { return _groups[index]; } }
    }

    public class ChartGroup
    {
        private readonly ChartData _chartData = new ChartData();

        public ChartData ChartData { get { return _chartData; } }
    }

    public class ChartData
    {
        private readonly ChartDataSeriesCollection _seriesList = new ChartDataSeriesCollection();

        public ChartDataSeriesCollection SeriesList { get { return _seriesList; } }
    }

    public class ChartDataSeriesCollection
    {
        internal readonly List<ChartDataSeries> Items = new List<ChartDataSeries>();

        public ChartDataSeries AddNewSeries()
        {
            ChartDataSeries series = new ChartDataSeries();
            Items.Add(series);
            return series;
        }
    }

    public class ChartDataSeries
    {
        private readonly ChartDataArray _x = new ChartDataArray();
        private readonly ChartDataArray _y = new ChartDataArray();
        private readonly ChartLineStyle _lineStyle = new ChartLineStyle();
        private readonly ChartSymbolStyle _symbolStyle = new ChartSymbolStyle();

        public ChartDataArray X { get { return _x; } }

        public ChartDataArray Y { get { return _y; } }

        public ChartLineStyle LineStyle { get { return _lineStyle; } }

        public ChartSymbolStyle SymbolStyle { get { return _symbolStyle; } }

        internal int Count { get { return Math.Min(_x.Data.Length, _y.Data.Length); } }

        internal bool IsFinite(int i)
        {
            return !double.IsNaN(_x.Data[i]) && !double.IsInfinity(_x.Data[i]) && !double.IsNaN(_y.Data[i]) && !double.IsInfinity(_y.Data[i]);
        }
    }

    public class ChartDataArray
    {
        internal double[] Data = new double[0];

        public void CopyDataIn(double[] data)
        {
            Data = (double[])data.Clone();
        }
    }

    public class ChartLineStyle
    {
        public ChartLineStyle()
        {
            Color = Color.Black;
            Pattern = LinePatternEnum.Solid;
        }

        public Color Color { get; set; }

        public LinePatternEnum Pattern { get; set; }
    }

    public class ChartSymbolStyle
    {
        public ChartSymbolStyle()
        {
            Color = Color.Black;
            Size = 5;
        }

        public SymbolShapeEnum Shape { get; set; }

        public Color Color { get; set; }

        public int Size { get; set; }
    }
}

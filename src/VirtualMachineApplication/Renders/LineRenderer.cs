/*
 * Draws a polyline of data points inside its Region, plus a legend swatch and caption. Points stay
 * in data units and are mapped to pixels through the Region's TransformX and TransformY on every
 * Render, with the axes swapped in a VerticalRegion. PanLeft runs after the Region has moved its
 * range and drops points left of the new XMin.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;

namespace VirtualMachineApplication.Renders
{
    public class LineRenderer : RenderBase
    {
        /// <summary>
        /// Data-unit points; list order is drawing order.
        /// </summary>
        List<PointF> _points = new List<PointF>();

        /// <summary>
        /// The colour is used for the line, the legend square and the legend text.
        /// </summary>
        public Color LineColor { get; set; } = Color.FromArgb(251, 151, 43);

        public int FontSize = 14;

        /// <summary>
        /// Side length of the square legend swatch in pixels.
        /// </summary>
        protected int _legendWidth = 12;

        protected int _padding = 4;

        protected int _legendPadding = 4;

        public LineRenderer() {
        }

        public void Add(PointF point) {

            _points.Add(point);
        }
        public void AddRange(IEnumerable<PointF> points)
        {

            _points.AddRange(points);
        }
        public override void Remove(Predicate<PointF> predicate)
        {
            _points.RemoveAll(predicate);
        }
        public override void Render(RenderContext rc)
        {
            // The base Render draws nothing.
            base.Render(rc);
            using (Pen pen = new Pen(LineColor, 2))
            {
                List<PointF> tmps = new List<PointF>();
                for (int i = 0; i < _points.Count; i++)
                {
                    var x = Region.TransformX(_points[i].X);
                    var y = Region.TransformY(_points[i].Y);
                    // In a VerticalRegion TransformX gives a vertical pixel and TransformY a
                    // horizontal one, so the pair is swapped to put X down and Y across.
                    if (Region is VerticalRegion)
                    {
                        tmps.Add(new PointF(y, x));
                    }
                    else
                    {
                        tmps.Add(new PointF(x, y));
                    }
                    
                }
                // DrawLines needs at least two points, so fewer draws nothing.
                if (tmps.Count < 2)
                    return;
                rc.G.DrawLines(pen, tmps.ToArray());
            }
        }
        public override void PanLeft(double pan)
        {
            base.PanLeft(pan);
            // A renderer not yet added through Region.Add has no range to compare against.
            if (Region == null)
                return;
            // XMin has already moved here; if it went from 0 to 5, every point with X below 5 is
            // removed.
            _points.RemoveAll(new Predicate<System.Drawing.PointF>(t => { return t.X < Region.XMin; }));
        }
        /// <summary>
        /// Width is swatch plus gap plus text width; height is the larger of swatch plus gap, 16
        /// pixels by default, and the text height.
        /// </summary>
        public Size MeasureLegend(RenderContext rc) {
            if (String.IsNullOrEmpty(Text)) {
                return new Size(_legendWidth + _legendPadding, _legendWidth + _legendPadding);
            }
            using (Font font = new System.Drawing.Font("宋体", FontSize))
            {
                var f = rc.G.MeasureString(Text, font);
                int h = _legendWidth + _legendPadding > f.Height ? _legendWidth + _legendPadding : (int)f.Height;
                return new Size( _legendWidth + _legendPadding+(int)f.Width, h);
            }
        }
        public void RenderLegend(RenderContext rc,Rectangle bound) {
            using (Brush b = new SolidBrush(LineColor)) {
                // The swatch is lowered by the padding so it lines up with text drawn from
                // bound.Top.
                rc.G.FillRectangle(b, bound.Left, bound.Top + _legendPadding, _legendWidth, _legendWidth);

                if (!String.IsNullOrEmpty(Text))
                {
                    using (Font font = new System.Drawing.Font("宋体", FontSize))
                    {
                        rc.G.DrawString(Text, font, b, bound.Left + _legendWidth + _legendPadding, bound.Top);
                    }
                }
                
            }
        }
    }
}

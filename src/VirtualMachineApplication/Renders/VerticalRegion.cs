/*
 * Region with swapped axes, where data X runs down the height and data Y runs across the width.
 * Unlike the base class it also draws a legend column for its LineRenderers in the top-right
 * corner. LineRenderer swaps its transformed pair when placed in this region.
 */
using System.Drawing;
using System.Windows.Forms;

namespace VirtualMachineApplication.Renders
{
    class VerticalRegion : Region
    {
        public override void Render(RenderContext rc)
        {
            if (Bound.Width < 0 || Bound.Height < 0)
            {
                return;
            }
            rc.G.SetClip(Bound);
            RenderBorder(rc.G, Bound);
            foreach (RenderBase r in _renders)
            {
                r.Render(rc);
            }

            int width = 0;
            int height = 0;
            // Finds the widest LineRenderer legend to size the column.
            foreach (var ri in _renders) {
                if (ri is LineRenderer) {
                    var bound = ((LineRenderer)ri).MeasureLegend(rc);
                    width = width > bound.Width ? width : bound.Width;
                    height += bound.Height;
                }
            }
            // Legends start 10 pixels below the top in a column set in from the right by the
            // widest legend plus 10, with each one in a fixed 30-pixel row.
            height = Bound.Top + 10;
            width += 10;
            foreach (var ri in _renders)
            {
                if (ri is LineRenderer)
                {
                    ((LineRenderer)ri).RenderLegend(rc, new Rectangle(Bound.Right - width, height, width, 30));
                    height += 30;
                }
            }

        }

        /// <summary>
        /// With X from 0 to 10, top 10 and height 200, a value of 5 maps to 110.
        /// </summary>
        public override float TransformX(float value)
        {
            return (float)((value - XMin) / (XMax - XMin) * Bound.Height + Bound.Top);
        }
        public override float TransformY(float value)
        {
            // Y increases to the right here, not inverted as in the base class.
            return (float)((value - YMin) / (YMax - YMin) * Bound.Width + Bound.Left);
        }
    }
}

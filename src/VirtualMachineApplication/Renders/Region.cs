/*
 * A plot area holding renderers and an axis range, mapping data values to pixels inside Bound. Add
 * sets each renderer's back-reference so it can call TransformX and TransformY, and Map assigns
 * Bound before each Render. PanLeft shifts the X range, then lets every renderer react.
 * RenderBorder is static so other controls can draw the same corner-bracket frame.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace VirtualMachineApplication.Renders
{
    public class Region
    {
        /// <summary>
        /// Protected so that VerticalRegion can render the same list.
        /// </summary>
        protected List<RenderBase> _renders = new List<RenderBase>();

        double _xmax, _xmin, _ymin, _ymax;

        /// <summary>
        /// A renderer added to two regions keeps only the later back-reference.
        /// </summary>
        public void Add(RenderBase render) {
            render.Region = this;
            _renders.Add(render);
        }
        public Rectangle Bound { get; internal set; }
        /// <summary>
        /// Returns the first renderer whose Name equals name, or null.
        /// </summary>
        public RenderBase Find(String name) {
            return _renders.Find(new Predicate<RenderBase>(t => { return t.Name == name; }));
        }
        public Region() {
        }
        public double XMax {
            get {
                return _xmax;
            }
            set {
                // Setters lock on the region; getters read without locking.
                lock (this)
                {
                    _xmax = value;
                }
            }
        }
        public double XMin
        {
            get
            {
                return _xmin;
            }
            set
            {
                lock (this)
                {
                    _xmin = value;
                }
            }
        }

        public double YMin
        {
            get
            {
                return _ymin;
            }
            set
            {
                lock (this)
                {
                    _ymin = value;
                }
            }
        }

        public double YMax
        {
            get
            {
                return _ymax;
            }
            set
            {
                lock (this)
                {
                    _ymax = value;
                }
            }
        }
        /// <summary>
        /// Both ends move by pan, so the width stays the same; a range of 0 to 10 with pan 2
        /// becomes 2 to 12.
        /// </summary>
        public void PanLeft(double pan)
        {
            XMax += pan;
            XMin += pan;
            // Renderers run after the range changes, so they see the new XMin.
            for (int i = 0; i < _renders.Count; i++)
            {
                _renders[i].PanLeft(pan);
            }
        }
        /// <summary>
        /// Negative sizes skip drawing; the clip set here stays in place until the next SetClip.
        /// </summary>
        public virtual void Render(RenderContext rc) {
            if (Bound.Width < 0 || Bound.Height < 0)
            {
                return;
            }
            rc.G.SetClip(Bound);
            // The border is drawn first so that data lines draw over it.
            RenderBorder(rc.G, Bound);
            foreach(RenderBase r in _renders)
            {
                r.Render(rc);
            }
        }

        public static void RenderBorder(Graphics g, Rectangle bound)
        {
            using (Pen pen = new Pen(Color.FromArgb(20, 80, 95), 1))
            {
                // Width and height minus 1 keep the right and bottom edges of the thin outline
                // inside bound.
                g.DrawRectangle(pen, new Rectangle(bound.Left, bound.Top, bound.Width - 1, bound.Height - 1));
            }
            int v = 20;
            // Four 4-pixel L-shaped brackets, each arm 20 pixels long, one at each corner.
            using (Pen pen1 = new Pen(Color.FromArgb(48, 224, 253), 4))
            {
                Point[] points = new Point[] {
                    new Point(bound.Left,bound.Top+v),
                    new Point(bound.Left,bound.Top),
                    new Point(bound.Left+v,bound.Top)
                };
                g.DrawLines(pen1, points);

                Point[] points1 = new Point[] {
                    new Point(bound.Left,bound.Bottom-v),
                    new Point(bound.Left,bound.Bottom),
                    new Point(bound.Left+v,bound.Bottom)
                };
                g.DrawLines(pen1, points1);

                Point[] points2 = new Point[] {
                    new Point(bound.Right-v,bound.Bottom),
                    new Point(bound.Right,bound.Bottom),
                    new Point(bound.Right,bound.Bottom-v)
                };
                g.DrawLines(pen1, points2);


                Point[] points3 = new Point[] {
                    new Point(bound.Right,bound.Top+v),
                    new Point(bound.Right,bound.Top),
                    new Point(bound.Right-v,bound.Top)
                };
                g.DrawLines(pen1, points3);

            }
            
        }
        /// <summary>
        /// With XMin 0, XMax 10 and a Bound with left 10 and width 100, a value of 5 maps to 60;
        /// equal ends divide by zero and give infinity or NaN.
        /// </summary>
        public virtual float TransformX(float value)
        {
            return (float)((value - XMin) / (XMax - XMin) * Bound.Width + Bound.Left);
        }

        /// <summary>
        /// Inverted so that YMax sits at Bound.Top; with Y from 0 to 1, top 10 and height 100, a
        /// value of 0.25 maps to 85.
        /// </summary>
        public virtual float TransformY(float value)
        {
            return (float)((YMax - value) / (YMax - YMin) * Bound.Height + Bound.Top);
        }
    }
}

/*
 * Abstract base for items drawn inside a Region: Name for lookup by Find, Text for legends and a
 * Region back-reference set by Region.Add. Render, Remove and PanLeft do nothing unless a subclass
 * overrides them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace VirtualMachineApplication.Renders
{
    public abstract class RenderBase
    {

        public String Name { get; set; }
        public String Text { get; set; }
        public Region Region { get; internal set; }
        public virtual void Render(RenderContext rc) {
        }
        public virtual void Remove(Predicate<PointF> predicate) {
        }
        public virtual void PanLeft(double pan) {
        }
        protected RenderBase() {
        }
    }
}

/*
 * Wraps the Graphics of a single paint call so that renderers receive one object; it neither
 * creates nor disposes it.
 */
using System.Drawing;
using System.Windows.Forms;
namespace VirtualMachineApplication.Renders
{
    public class RenderContext
    {
        public RenderContext(Graphics g)
        {
            G = g;
        }
        public Graphics G { get; private set; }
    }
}

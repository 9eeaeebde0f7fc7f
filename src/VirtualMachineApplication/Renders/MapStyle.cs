using System.Windows.Forms;

namespace VirtualMachineApplication.Renders
{
    /// <summary>
    /// Holds no state; its constructor does nothing.
    /// </summary>
    class MapStyle
    {
        public MapStyle() {
        }
    }
}

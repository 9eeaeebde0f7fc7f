/*
 * Declares a delegate type that takes no arguments and returns nothing.
 */
using System.Windows.Forms;
using VirtualMachineApplication.Protocols;

namespace BiHuanClient
{
    public delegate void SetDisConnect();
}

/*
 * Device subclass for Bluetooth that adds no members or behaviour of its own.
 */
using InTheHand.Net.Sockets;

namespace VirtualMachineApplication.Protocols
{
    class BluetoothDevice : Device
    {
        public BluetoothDevice() {
        }
    }
}

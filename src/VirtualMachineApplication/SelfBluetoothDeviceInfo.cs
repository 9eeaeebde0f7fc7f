/*
 * Wraps a discovered Bluetooth device by its address so that lists can show it as its name
 * followed by its address in parentheses.
 */
using InTheHand.Net.Sockets;
using System;

namespace VirtualMachineApplication
{
    public class SelfBluetoothDeviceInfo : BluetoothDeviceInfo
    {
        /// <summary>
        /// Only the address of the given device is passed to the base class.
        /// </summary>
        public SelfBluetoothDeviceInfo(BluetoothDeviceInfo device) : base(device.DeviceAddress) {

        }

        public String Desc
        {
            get
            {
                return DeviceName + "(" + DeviceAddress + ")";
            }
        }
        /// <summary>
        /// List controls that display ToString show Desc.
        /// </summary>
        public override string ToString()
        {
            return Desc;
        }
    }
}

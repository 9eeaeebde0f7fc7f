// Stand-in for 32feet.NET's InTheHand.Net.Sockets.BluetoothDeviceInfo.
using InTheHand.Net.Bluetooth;

namespace InTheHand.Net.Sockets
{
    public class BluetoothDeviceInfo
    {
        public BluetoothDeviceInfo(BluetoothAddress address)
        {
            DeviceAddress = address;
        }

        public BluetoothAddress DeviceAddress { get; private set; }

        /// <summary>
        /// The name the radio knows for this address; an unknown device is named by its address.
        /// </summary>
        public string DeviceName
        {
            get
            {
                var entry = BluetoothRadio.Find(DeviceAddress);
                return entry == null ? DeviceAddress.ToString() : entry.Name;
            }
        }
    }
}

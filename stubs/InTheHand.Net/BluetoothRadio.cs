// Stand-in for 32feet.NET's radio types. This machine has no Bluetooth radio: the devices in
// range are the entries of the environment variable BLUETOOTH_DEVICES, split by ';', each
// "ADDRESS NAME HOST:PORT", e.g. "001A7DDA7101 BiHuan-1 127.0.0.1:5001". A device's serial
// port is a TCP endpoint.
using System;
using System.Collections.Generic;
using System.Net;

namespace InTheHand.Net.Bluetooth
{
    public enum RadioMode
    {
        Connectable
    }

    public static class BluetoothService
    {
        /// <summary>
        /// The serial-port profile's service class id.
        /// </summary>
        public static readonly Guid SerialPort = new Guid("00001101-0000-1000-8000-00805F9B34FB");
    }

    public class BluetoothRadio
    {
        private static readonly BluetoothRadio primary = new BluetoothRadio();

        public static BluetoothRadio PrimaryRadio
        {
            get { return primary; }
        }

        public static BluetoothRadio[] AllRadios
        {
            get { return new[] { primary }; }
        }

        public RadioMode Mode { get; set; }

        internal class Entry
        {
            public BluetoothAddress Address;
            public string Name;
            public DnsEndPoint EndPoint;
        }

        /// <summary>
        /// Reads BLUETOOTH_DEVICES anew on every call, so a change is seen at once.
        /// </summary>
        internal static List<Entry> InRange()
        {
            var entries = new List<Entry>();
            var setting = Environment.GetEnvironmentVariable("BLUETOOTH_DEVICES") ?? "";
            foreach (var item in setting.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var parts = item.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length != 3)
                {
                    throw new FormatException("BLUETOOTH_DEVICES 项应为 \"ADDRESS NAME HOST:PORT\": " + item);
                }
                int colon = parts[2].LastIndexOf(':');
                entries.Add(new Entry
                {
                    Address = BluetoothAddress.Parse(parts[0]),
                    Name = parts[1],
                    EndPoint = new DnsEndPoint(parts[2].Substring(0, colon), int.Parse(parts[2].Substring(colon + 1)))
                });
            }
            return entries;
        }

        internal static Entry Find(BluetoothAddress address)
        {
            return InRange().Find(e => e.Address.Equals(address));
        }
    }
}

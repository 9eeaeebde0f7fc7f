// Stand-in for 32feet.NET's InTheHand.Net.BluetoothAddress: 12 hex digits, nothing more.
using System;
using System.Globalization;

namespace InTheHand.Net
{
    public class BluetoothAddress
    {
        private readonly ulong _value;

        private BluetoothAddress(ulong value)
        {
            _value = value;
        }

        /// <summary>
        /// Parses 12 hex digits, e.g. "001A7DDA7101".
        /// </summary>
        public static BluetoothAddress Parse(string address)
        {
            // Only exactly 12 characters pass here, while 32feet.NET also parses colon-separated
            // addresses.
            if (address == null || address.Length != 12)
            {
                throw new FormatException("蓝牙地址应为12位十六进制数: " + address);
            }
            return new BluetoothAddress(ulong.Parse(address, NumberStyles.HexNumber, CultureInfo.InvariantCulture));
        }

        public override bool Equals(object obj)
        {
            return obj is BluetoothAddress other && other._value == _value;
        }

        public override int GetHashCode()
        {
            return _value.GetHashCode();
        }

        public override string ToString()
        {
            return _value.ToString("X12", CultureInfo.InvariantCulture);
        }
    }
}

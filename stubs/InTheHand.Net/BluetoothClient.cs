// Stand-in for 32feet.NET's InTheHand.Net.Sockets.BluetoothClient: the serial-port link to a
// device is a TCP connection to the endpoint that BLUETOOTH_DEVICES gives for its address.
using InTheHand.Net.Bluetooth;
using System;
using System.Collections.Generic;
using System.Net.Sockets;

namespace InTheHand.Net.Sockets
{
    public class BluetoothClient
    {
        /// <summary>
        /// The listed devices whose endpoint accepts a connection, at most maxDevices.
        /// </summary>
        public BluetoothDeviceInfo[] DiscoverDevices(int maxDevices)
        {
            var found = new List<BluetoothDeviceInfo>();
            foreach (var entry in BluetoothRadio.InRange())
            {
                if (found.Count >= maxDevices)
                {
                    break;
                }
                try
                {
                    using (var probe = new TcpClient())
                    {
                        if (probe.ConnectAsync(entry.EndPoint.Host, entry.EndPoint.Port).Wait(1000))
                        {
                            found.Add(new BluetoothDeviceInfo(entry.Address));
                        }
                    }
                }
                catch (AggregateException)
                {
                }
            }
            return found.ToArray();
        }

        /// <summary>
        /// The TCP link has no pairing, so the PIN is not needed.
        /// </summary>
        public void SetPin(BluetoothAddress device, string pin)
        {
        }

        /// <summary>
        /// Throws a SocketException when the address is not in range or its endpoint does not
        /// answer, as a connect to an absent device does.
        /// </summary>
        public void Connect(BluetoothAddress address, Guid service)
        {
            var entry = BluetoothRadio.Find(address);
            if (entry == null)
            {
                throw new SocketException((int)SocketError.HostUnreachable);
            }
            var tcp = new TcpClient();
            try
            {
                tcp.Connect(entry.EndPoint.Host, entry.EndPoint.Port);
            }
            catch
            {
                tcp.Close();
                throw;
            }
            Client = tcp.Client;
        }

        public Socket Client { get; private set; }

        public bool Connected
        {
            get { return Client != null && Client.Connected; }
        }

        /// <summary>
        /// Drops the socket before closing it, so a closed client is not Connected, not even to a
        /// Receive that the close wakes (Mono's Socket still says Connected after Close).
        /// </summary>
        public void Close()
        {
            var socket = Client;
            Client = null;
            socket?.Close();
        }
    }
}

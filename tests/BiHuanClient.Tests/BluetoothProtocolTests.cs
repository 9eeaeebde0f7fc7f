/*
 * Checks BluetoothProtocol end to end over loopback TCP. Search lists only the devices named in
 * BLUETOOTH_DEVICES that accept a connection, and a connected protocol raises MessageReceived with
 * the bytes the armband side sends.
 */
using InTheHand.Net.Bluetooth;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using VirtualMachineApplication.Protocols;
using Xunit;

namespace BiHuanClient.Tests
{
    public class BluetoothProtocolTests
    {
        [Fact]
        public void Search_finds_the_armbands_that_answer_and_Connect_delivers_their_bytes()
        {
            // Takes a free loopback port and then stops listening on it, so the second listed
            // device points at a port where nothing answers and Search must leave it out.
            var absent = new TcpListener(IPAddress.Loopback, 0);
            absent.Start();
            int absentPort = ((IPEndPoint)absent.LocalEndpoint).Port;
            absent.Stop();
            using (var armband = new ArmbandListener(";001A7DDA7102 Absent 127.0.0.1:" + absentPort))
            {
                var found = BluetoothProtocol.Search();

                Assert.Equal(new[] { "Test 001A7DDA7101" }, found.Select(d => d.DeviceName + " " + d.DeviceAddress));
                // Search's probe of the answering device left a connection pending. Accepting and
                // closing it here makes the next Accept get the link that Connect opens.
                armband.Accept().Close();
                var protocol = new BluetoothProtocol();
                var received = new List<byte>();
                protocol.MessageReceived += (s, e) => { lock (received) received.AddRange(e.Buffer.Take(e.Length)); };
                Assert.True(protocol.Connect(found[0], BluetoothService.SerialPort));
                armband.Accept().Send(new byte[] { 1, 2, 3 });

                // The list is locked on both sides because MessageReceived may run off the test
                // thread. Pumping the message loop also lets any handler marshalled to the UI run.
                Assert.True(Ui.PumpUntil(() => { lock (received) return received.Count >= 3; }));
                Assert.Equal(new byte[] { 1, 2, 3 }, received);
                protocol.Close();
            }
        }
    }
}

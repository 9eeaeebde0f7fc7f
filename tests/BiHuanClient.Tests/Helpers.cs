using InTheHand.Net;
using InTheHand.Net.Bluetooth;
using InTheHand.Net.Sockets;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using VirtualMachineApplication.Protocols;
using Xunit;

// The tests share the working folder, the BLUETOOTH_DEVICES setting and the display.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BiHuanClient.Tests
{
    /// <summary>
    /// Frames as the armband sends them: FF FF type length frame-number data EE EE.
    /// </summary>
    static class Frames
    {
        public static byte[] Frame(byte type, uint number, params byte[] data)
        {
            var head = new byte[] { 0xFF, 0xFF, type, (byte)(4 + data.Length), (byte)(number >> 24), (byte)(number >> 16), (byte)(number >> 8), (byte)number };
            return head.Concat(data).Concat(new byte[] { 0xEE, 0xEE }).ToArray();
        }

        /// <summary>
        /// 16 channels; channel j reads 1700 + j, which the view shows as j.
        /// </summary>
        public static byte[] Emg(uint number)
        {
            return Frame(1, number, Enumerable.Range(0, 16).SelectMany(j => new byte[] { 0x06, (byte)(0xA4 + j) }).ToArray());
        }

        /// <summary>
        /// Nine axes reading 1 to 9.
        /// </summary>
        public static byte[] Mpu(uint number)
        {
            return Frame(3, number, Enumerable.Range(1, 9).SelectMany(v => new byte[] { 0, (byte)v }).ToArray());
        }

        public static ProbufferDatas Parse(params byte[][] frames)
        {
            ProbufferDatas datas = null;
            var probuffer = new Probuffer();
            probuffer.FrameReceived += (s, e) => datas = e.Datas;
            var bytes = frames.SelectMany(f => f).ToArray();
            probuffer.AddBytes(bytes, bytes.Length);
            return datas;
        }
    }

    /// <summary>
    /// A fresh temporary working folder for the files the program writes there.
    /// </summary>
    sealed class TempDir : IDisposable
    {
        private readonly string _previous = Directory.GetCurrentDirectory();

        public TempDir()
        {
            Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "bihuan-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path);
            Directory.SetCurrentDirectory(Path);
        }

        public string Path { get; private set; }

        public void Dispose()
        {
            Directory.SetCurrentDirectory(_previous);
        }
    }

    /// <summary>
    /// Plays the armband on a loopback port, named in BLUETOOTH_DEVICES; the test sends the bytes.
    /// </summary>
    sealed class ArmbandListener : IDisposable
    {
        public const string Address = "001A7DDA7101";
        private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);

        public ArmbandListener(string moreDevices = "")
        {
            _listener.Start();
            Environment.SetEnvironmentVariable("BLUETOOTH_DEVICES", Address + " Test " + _listener.LocalEndpoint + moreDevices);
        }

        public Socket Accept()
        {
            var accept = _listener.AcceptSocketAsync();
            Assert.True(accept.Wait(5000), "no connection came");
            accept.Result.ReceiveTimeout = 5000;
            return accept.Result;
        }

        public void Dispose()
        {
            _listener.Stop();
            Environment.SetEnvironmentVariable("BLUETOOTH_DEVICES", null);
        }
    }

    static class Ui
    {
        /// <summary>
        /// Runs the message loop until the condition holds or the time is up.
        /// </summary>
        public static bool PumpUntil(Func<bool> condition, int timeoutMs = 5000)
        {
            var sw = Stopwatch.StartNew();
            while (!condition())
            {
                if (sw.ElapsedMilliseconds > timeoutMs)
                {
                    return false;
                }
                Application.DoEvents();
                Thread.Sleep(5);
            }
            return true;
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        /// <summary>
        /// A mouse click on the control, as Control.OnClick raises it.
        /// </summary>
        public static void Click(Control control)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// A key pressed on the control, as Control.OnKeyDown receives it.
        /// </summary>
        public static void Press(Control control, Keys key)
        {
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { new KeyEventArgs(key) });
        }

        /// <summary>
        /// Connects a BluetoothProtocol to the armband listener and hands it to a shown ShowView.
        /// Disposing the view closes the link too, so its receive loop gives its pool thread back.
        /// </summary>
        public static ShowView OpenView(ArmbandListener armband, out BluetoothProtocol protocol, out Socket link)
        {
            var opened = protocol = new BluetoothProtocol();
            Assert.True(protocol.Connect(new BluetoothDeviceInfo(BluetoothAddress.Parse(ArmbandListener.Address)), BluetoothService.SerialPort));
            link = armband.Accept();
            var view = new ShowView();
            view.Disposed += (s, e) => opened.Close();
            view.SetProtocol(protocol);
            view.Show();
            return view;
        }
    }
}

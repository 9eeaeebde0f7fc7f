/*
 * Wraps a Bluetooth client from the InTheHand library. The static Search method finds nearby
 * devices. Connect stores the device, sets a fixed PIN, connects to the given service Guid and
 * starts a background loop. That loop reads up to 1024 bytes per pass, raises MessageReceived with
 * the buffer and byte count, then sleeps IntervalMS, which is derived from FPS. Close and the loop
 * share the client and the _exit flag, so Close ends the loop instead of letting it reconnect.
 * MessageReceived runs on the loop's worker thread, not the UI thread.
 */
using BiHuanClient;
using InTheHand.Net;
using InTheHand.Net.Bluetooth;
using InTheHand.Net.Sockets;
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace VirtualMachineApplication.Protocols
{
    internal class BluetoothProtocol
    {
        #region 搜索
        /// <summary>
        /// Puts the primary radio into connectable mode before discovery and returns at most 10
        /// devices.
        /// </summary>
        public static BluetoothDeviceInfo[] Search()
        {
            InTheHand.Net.Sockets.BluetoothClient bc = new InTheHand.Net.Sockets.BluetoothClient();
            InTheHand.Net.Bluetooth.BluetoothRadio.PrimaryRadio.Mode = InTheHand.Net.Bluetooth.RadioMode.Connectable;
            // This client is used only for discovery and is closed before the array is returned.
            var devices = bc.DiscoverDevices(10);
            bc.Close();
            return devices;
        }
        #endregion

        #region 已连接设备
        public SelfBluetoothDeviceInfo Device
        {
            get { return _device; }
        }
        private SelfBluetoothDeviceInfo _device;
        #endregion

        #region 间隔
        /// <summary>
        /// Milliseconds per pass: at the default FPS of 80 this is 1/80*1000 = 12.5, which the
        /// loop's int cast truncates to 12.
        /// </summary>
        public float IntervalMS
        {
            get { return (1.0f / FPS) * 1000.0f; }
        }

        public float FPS { get; set; } = 80;
        #endregion

        #region 蓝牙客户端
        /// <summary>
        ///  蓝牙客户端
        /// </summary>
        InTheHand.Net.Sockets.BluetoothClient bluetoothClient = new InTheHand.Net.Sockets.BluetoothClient();
        #endregion

        #region 连接蓝牙
        /// <summary>
        /// If setting the PIN or connecting throws, the message is shown and false is returned.
        /// Otherwise the loop starts and the client's Connected state at that moment is returned.
        /// Device is assigned before connecting, so it is set even when the connection fails.
        /// </summary>
        public bool Connect(BluetoothDeviceInfo device, Guid guid)
        {
            try
            {
                _device = new SelfBluetoothDeviceInfo(device);
                bluetoothClient.SetPin(device.DeviceAddress, "111");
                bluetoothClient.Connect(device.DeviceAddress, guid);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return false;
            }
            //开启线程运行数据接收
            Task.Factory.StartNew(() =>
            {
                // The exit flag is checked at the top of each pass, and again when Receive throws,
                // as a Receive already blocked does when Close tears down the socket.
                while (true)
                {
                    try
                    {
                        if (_exit)
                        {
                            break;
                        }
                        // Each pass uses a fresh array, so a handler holding an earlier array
                        // never sees it overwritten; only the first len bytes are data.
                        byte[] data = new byte[1024];
                        var len = bluetoothClient.Client.Receive(data);
                        // Raised on the worker thread, so handlers that touch WinForms controls
                        // must marshal to the UI thread.
                        MessageReceived?.Invoke(this, new MessageReceivedEventArgs(data, len));
                        Thread.Sleep((int)IntervalMS);
                    }
                    catch (Exception)
                    {
                        if (_exit)
                        {
                            break;
                        }
                        try
                        {
                            // ReCount is never reset, so across the object's lifetime at most 4
                            // reconnects are tried. After that, failures only loop back into
                            // Receive, one pass per interval.
                            if (!bluetoothClient.Connected && reCount < 4)
                            {
                                bluetoothClient.Connect(device.DeviceAddress, guid);
                                reCount++;
                            }
                        }
                        catch (Exception)
                        {
                            // MessageBox.Show blocks this worker until it is dismissed, and
                            // nothing is received in the meantime.
                            MessageBox.Show("设备可能已经断开！");
                        }
                        Thread.Sleep((int)IntervalMS);
                    }
                }
            });
            return bluetoothClient.Connected;
        }

        /// <summary>
        /// Counts the loop's reconnect attempts; the loop stops trying after 4.
        /// </summary>
        private int reCount;
        private bool _exit;
        #endregion

        #region 关闭
        /// <summary>
        /// The flag is set before the client is closed. Closing makes a blocked Receive throw, and
        /// the catch then sees _exit and leaves the loop rather than reconnecting.
        /// </summary>
        public void Close()
        {
            _exit = true;
            bluetoothClient.Close();
        }
        #endregion

        #region 消息接收事件

        public event EventHandler<MessageReceivedEventArgs> MessageReceived;
        #endregion

    }
}

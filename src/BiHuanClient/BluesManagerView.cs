/*
 * Lets the user pick a device in three steps. Search runs BluetoothProtocol.Search on a pool
 * thread and adds the results to both the view model and the list box. Selecting an item copies it
 * to viewModel.SelectedBluetooth. Connect hands a connected BluetoothProtocol to a new ShowView.
 * Both buttons stay disabled from the start of a search until its continuation runs, failed or
 * not.
 */
using InTheHand.Net.Bluetooth;
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using VirtualMachineApplication;
using VirtualMachineApplication.Protocols;

namespace BiHuanClient
{
    /// <summary>
    /// Start window: searches for armbands, connects to the chosen one and opens the live view.
    /// It shows again when the live view closes.
    /// </summary>
    public partial class BluesManagerView : Form
    {
        private BluetoothManagerViewModel viewModel = new BluetoothManagerViewModel();

        public BluesManagerView()
        {
            InitializeComponent();
            this.BackColor = Color.FromArgb(1, 2, 7);
            listBox1.BackColor = Color.FromArgb(1, 2, 7);
            listBox1.ForeColor = Color.White;
            buttonSearch.Des = "搜索";
            buttonConnect.Des = "连接";
            // The collection is created here, so the Clear in buttonSearch_Click never meets null.
            viewModel.Bluetoothes = new ObservableCollection<SelfBluetoothDeviceInfo>();
        }

        private void SetEnabled(bool enabled)
        {
            viewModel.Enabled = enabled;
            buttonSearch.Enabled = enabled;
            buttonConnect.Enabled = enabled;
        }

        /// <summary>
        /// Discovery takes seconds on a real radio, so it runs off the UI thread.
        /// </summary>
        private void buttonSearch_Click(object sender, EventArgs e)
        {
            SetEnabled(false);
            viewModel.Bluetoothes.Clear();
            viewModel.SelectedBluetooth = null;
            listBox1.Items.Clear();
            // The continuation runs on a pool thread, so BeginInvoke moves the list and button
            // updates onto the UI thread.
            Task.Factory.StartNew(() => BluetoothProtocol.Search()).ContinueWith(t => BeginInvoke(new Action(() =>
            {
                if (t.IsFaulted)
                {
                    // A faulted Task wraps the error in an AggregateException; InnerException is
                    // the exception Search threw.
                    MessageBox.Show(t.Exception.InnerException.Message);
                }
                else
                {
                    foreach (var device in t.Result)
                    {
                        var info = new SelfBluetoothDeviceInfo(device);
                        viewModel.Bluetoothes.Add(info);
                        listBox1.Items.Add(info);
                    }
                }
                SetEnabled(true);
            })));
        }

        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            viewModel.SelectedBluetooth = listBox1.SelectedItem as SelfBluetoothDeviceInfo;
        }

        private void buttonConnect_Click(object sender, EventArgs e)
        {
            if (viewModel.SelectedBluetooth == null)
            {
                MessageBox.Show("请先选择设备！");
                return;
            }
            var protocol = new BluetoothProtocol();
            // A false result leaves this window shown, and this method gives no message of its
            // own.
            if (!protocol.Connect(viewModel.SelectedBluetooth, BluetoothService.SerialPort))
            {
                return;
            }
            var view = new ShowView();
            view.SetProtocol(protocol);
            view.DeviceDisConnect += () => MessageBox.Show("设备已断开连接！");
            view.FormClosed += (s, args) => this.Show();
            this.Hide();
            view.Show();
        }
    }
}

/*
 * Holds the list of discovered Bluetooth devices, the device currently selected and an enabled
 * flag that starts true. The setters only store the value and raise no change notification; only
 * item changes inside the ObservableCollection notify. Bluetoothes stays null until it is
 * assigned.
 */
using System.Collections.ObjectModel;

namespace VirtualMachineApplication
{
    public class BluetoothManagerViewModel
    {
        private ObservableCollection<SelfBluetoothDeviceInfo> bluetoothDeviceInfos;
        private SelfBluetoothDeviceInfo _selectedBluetooth;
        private bool _enabled = true;
        public ObservableCollection<SelfBluetoothDeviceInfo> Bluetoothes {
            get
            {
                return bluetoothDeviceInfos;
			}
			set {
                bluetoothDeviceInfos = value;
			}
        }
        public SelfBluetoothDeviceInfo SelectedBluetooth
        {
            get
            {
                return _selectedBluetooth;
            }
            set
            {
                _selectedBluetooth = value;
            }
        }
        public bool Enabled
        {
            get
            {
                return _enabled;
            }
            set
            {
                _enabled = value;
            }
        }
    }
}

/*
 * Turns Bluetooth on and lists devices through the default Android adapter. EnableBluetooth runs
 * on a worker thread. If the adapter is off, it starts the system enable-request activity with
 * EnableBtCode and blocks on the static AutoResetEvent. Code outside this class must set
 * enabledBluetooth and signal the event, because the wait has no timeout. Device lookups wrap each
 * BluetoothDevice in SKBluetoothDeviceAndroid.
 */
using System.Collections.Generic;
using Android.Bluetooth;
using System.Threading;
using SymeNia.SymeNia;
using TaltaDex;
using Android.Content;
using System.Threading.Tasks;

namespace SymeNia.SymeNia.dependencyServices
{
    public class DroidBluetoothServices
    {

        /** Singleton stuff **/
        public static DroidBluetoothServices Instance { get; private set; }

        public DroidBluetoothServices()
        {
            Instance = this;
        }

        /// <summary>
        /// async void: the result is discarded and the caller cannot await it or observe its
        /// exceptions.
        /// </summary>
        public async void myEnableBt(Android.App.Activity activity)
        {

            await EnableBluetooth(activity);
        }

        /// <summary>
        /// An AutoResetEvent releases one waiter and then resets, so each enable request needs
        /// exactly one signal. A signal sent while no one is waiting is kept and releases the next
        /// wait immediately.
        /// </summary>
        public static AutoResetEvent stopWaitHandleForBluetooth = new AutoResetEvent(false);
        static public bool enabledBluetooth = false;



        public Task<bool> EnableBluetooth(Android.App.Activity activity)
        {
            // Task.Run keeps the blocking WaitOne off the UI thread.
            return Task.Run(() => EnableBluetoothSync(activity));
        }

        public const int EnableBtCode = 3;
        
        protected bool EnableBluetoothSync(Android.App.Activity activity)
        {
            var bluetoothAdapter = BluetoothAdapter.DefaultAdapter;
            
            if (bluetoothAdapter == null)
            {
                SKLog.warning("Device doesn't support bluetooth");
                return false;
            }

            if (!bluetoothAdapter.IsEnabled)
            {
                Intent enableBtIntent = new Intent(BluetoothAdapter.ActionRequestEnable);
                activity.StartActivityForResult(enableBtIntent, EnableBtCode);
                stopWaitHandleForBluetooth.WaitOne();
                SKLog.info("BLUETOOTH ENABLED: " + enabledBluetooth.ToString());
                return enabledBluetooth;
            }
            else
            {
                SKLog.info("Bluetooth enabled ok.");
                return true;
            }
        }

        public ICollection<TaltaDex.TaltaDex.interfaces.ISKBluetoothDevice> GetPairedDevices()
        {
            // Unlike EnableBluetoothSync, this does not check DefaultAdapter for null.
            ICollection<BluetoothDevice> pairedDevices = BluetoothAdapter.DefaultAdapter.BondedDevices;

            ICollection<TaltaDex.TaltaDex.interfaces.ISKBluetoothDevice> results = new List<TaltaDex.TaltaDex.interfaces.ISKBluetoothDevice>();
            foreach (BluetoothDevice device in pairedDevices)
            {
                var dev = new SKBluetoothDeviceAndroid(device);
                results.Add(dev);
            }

            return results;
        }

        public TaltaDex.TaltaDex.interfaces.ISKBluetoothDevice GetDeviceByAddress(string address)
        {
            return new SKBluetoothDeviceAndroid(BluetoothAdapter.DefaultAdapter.GetRemoteDevice(address));
        }

    }

}

// Stand-in for the Android host (plain): the phone's Bluetooth adapter, a device served from settings.
// ANDROID_BLUETOOTH: "off" (the adapter is disabled) or "none" (the phone has no adapter); on otherwise.
// ANDROID_BLUETOOTH_PAIRED: the paired devices, "address|name|host:port" separated by ";": an RFCOMM connection to the
// device is a TCP connection to host:port (a device without one cannot be connected to).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text.RegularExpressions;

namespace Android.Bluetooth
{
    /// <summary>
    /// The adapter's paired list is parsed from the settings, its devices carry the endpoint, and a
    /// device's socket connects to that endpoint as a TCP client, whose single stream serves both
    /// InputStream and OutputStream.
    /// </summary>
    public enum Bond { None = 10, Bonding = 11, Bonded = 12 }

    public class BluetoothAdapter : Java.Lang.Object
    {
        public const string ActionRequestEnable = "android.bluetooth.adapter.action.REQUEST_ENABLE";

        readonly List<BluetoothDevice> paired = new List<BluetoothDevice>();

        BluetoothAdapter(bool enabled, string pairedSetting)
        {
            IsEnabled = enabled;
            foreach (var entry in (pairedSetting ?? "").Split(';', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
            {
                var fields = entry.Split('|');
                paired.Add(new BluetoothDevice(fields[0], fields.Length > 1 ? fields[1] : null, Bond.Bonded, fields.Length > 2 ? fields[2] : null));
            }
        }

        // Read from the settings at each call.
        public static BluetoothAdapter DefaultAdapter
        {
            // Each call builds a new adapter here, unlike Android, which hands back the same
            // adapter object.
            get
            {
                string state = Environment.GetEnvironmentVariable("ANDROID_BLUETOOTH");
                return state == "none" ? null : new BluetoothAdapter(state != "off", Environment.GetEnvironmentVariable("ANDROID_BLUETOOTH_PAIRED"));
            }
        }

        public bool IsEnabled { get; }

        public ICollection<BluetoothDevice> BondedDevices { get { return IsEnabled ? paired.ToList() : new List<BluetoothDevice>(); } }

        // Any well-formed address gives a device; a paired one is known by name.
        public BluetoothDevice GetRemoteDevice(string address)
        {
            if (address == null || !Regex.IsMatch(address, "^([0-9A-F]{2}:){5}[0-9A-F]{2}$"))
                throw new ArgumentException(address + " is not a valid Bluetooth address");
            return paired.FirstOrDefault(d => d.Address == address) ?? new BluetoothDevice(address, null, Bond.None, null);
        }
    }

    public class BluetoothDevice : Java.Lang.Object
    {
        readonly string endpoint;

        internal BluetoothDevice(string address, string name, Bond bondState, string endpoint)
        {
            Address = address;
            Name = name;
            BondState = bondState;
            this.endpoint = endpoint;
        }

        public string Address { get; }
        public string Name { get; }
        public Bond BondState { get; }

        /// <summary>
        /// The UUID is ignored in this stub, while Android uses it to look up the service's channel
        /// on the device.
        /// </summary>
        public BluetoothSocket CreateRfcommSocketToServiceRecord(Java.Util.UUID uuid) { return new BluetoothSocket(this, endpoint); }
    }

    public class BluetoothSocket : Java.Lang.Object
    {
        readonly string endpoint;
        TcpClient client;

        internal BluetoothSocket(BluetoothDevice device, string endpoint) { RemoteDevice = device; this.endpoint = endpoint; }

        public BluetoothDevice RemoteDevice { get; }
        public bool IsConnected { get { return client != null && client.Connected; } }
        public Stream InputStream { get { return client?.GetStream(); } }
        public Stream OutputStream { get { return client?.GetStream(); } }

        // Blocks until connected; a device that is not there fails, as on Android.
        public void Connect()
        {
            int colon = endpoint?.LastIndexOf(':') ?? -1;
            try
            {
                if (colon < 0)
                    throw new SocketException((int)SocketError.HostUnreachable);
                client = new TcpClient();
                client.Connect(endpoint.Substring(0, colon), int.Parse(endpoint.Substring(colon + 1)));
            }
            catch (SocketException e)
            {
                client = null;
                throw new IOException("read failed, socket might closed or timeout", e);
            }
        }

        public void Close()
        {
            client?.Close();
            client = null;
        }
    }
}

namespace Java.Util
{
    public class UUID : Java.Lang.Object
    {
        readonly Guid value;

        UUID(Guid value) { this.value = value; }

        public static UUID FromString(string name)
        {
            if (name == null || !Regex.IsMatch(name, "^[0-9a-fA-F]{1,8}-[0-9a-fA-F]{1,4}-[0-9a-fA-F]{1,4}-[0-9a-fA-F]{1,4}-[0-9a-fA-F]{1,12}$"))
                throw new ArgumentException("Invalid UUID string: " + name);
            return new UUID(Guid.Parse(string.Join("-", name.Split('-').Select((p, i) => p.PadLeft(new[] { 8, 4, 4, 4, 12 }[i], '0')))));
        }

        public override string ToString() { return value.ToString(); }
    }
}

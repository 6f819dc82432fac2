/*
 * Wraps an Android BluetoothDevice behind the shared ISKBluetoothDevice interface and owns at most
 * one RFCOMM socket. Connect opens that socket for a service UUID. The stream properties read from
 * the socket and are null until a connection exists. Disconnect closes the socket and clears it.
 */
using Android.Bluetooth;
using Java.Util;
using TaltaDex.TaltaDex.interfaces;
using System;
using System.IO;

namespace SymeNia.SymeNia
{
    public class SKBluetoothDeviceAndroid : ISKBluetoothDevice
    {

        protected BluetoothDevice Device;

        protected BluetoothSocket Socket;

        public SKBluetoothDeviceAndroid(BluetoothDevice device)
        {
            this.Device = device;
        }

        public string Name => Device.Name;

        public Stream InputStream => Socket?.InputStream;

        public Stream OutputStream => Socket?.OutputStream; // its safe to use synchronously here because normally it only gets a handle to the stream.

        public string Address => Device.Address;

        /// <summary>
        /// Any earlier socket is closed first. A string that is not a valid UUID makes
        /// UUID.FromString throw. A failed Connect closes and clears the socket and rethrows, so
        /// callers see the exception rather than false.
        /// </summary>
        public bool Connect(string service)
        {
            Socket?.Close();
            Socket = Device.CreateRfcommSocketToServiceRecord(UUID.FromString(service));
            if (Socket == null)
            {
                return false;
            }

            try
            {
                Socket.Connect();
            }
            catch (Exception)
            {
                Socket.Close();
                Socket = null;
                throw;
            }

            if (Socket != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Meant to follow a successful Connect: with no socket, the call throws at the socket
        /// close. Errors from closing the streams are swallowed so that the socket itself still
        /// gets closed.
        /// </summary>
        public bool Disconnect()
        {
            try
            {
                Socket.OutputStream.Close();
                Socket.InputStream.Close();
            }
            catch (Exception)
            {
            }

            Socket.Close();
            Socket = null;

            return true;

        }

        /// <summary>
        /// True only while the device is paired (bonded) with this phone.
        /// </summary>
        public bool IsBounded()
        {
            return this.Device.BondState == Bond.Bonded;
        }

        public object NativeDevice
        {
            get { return this.Device; }
        }

    }
}

/*
 * Declares a Bluetooth device contract that exposes its native object and input and output
 * streams, and an async dialog service whose task yields a DialogResult.
 */
using System;
using System.IO;
using System.Threading.Tasks;

namespace TaltaDex.TaltaDex.interfaces
{
    public interface ISKBluetoothDevice
    {
        string Name { get; }
        bool Connect(string service);
        bool Disconnect();
        Stream InputStream { get; }
        Stream OutputStream { get; }
        string Address { get; }
        bool IsBounded();
        object NativeDevice { get; }
    }

    public interface ISKDialogService
    {
        Task<DialogResult> ShowDialog(string title, string message, params string[] buttons);
        void ShowInfo(string message, TimeSpan? dismissTimer = null);
    }
}

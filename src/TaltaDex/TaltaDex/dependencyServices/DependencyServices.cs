/*
 * Declares platform service contracts for Bluetooth, device and file tasks, image processing and
 * social login, plus an enum of framing choices taken by FrameImage. Most IPlatformServices
 * methods return bool. SendMail and the social login and logout calls also answer through
 * callbacks that carry a bool and a string.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;
using TaltaDex.TaltaDex.interfaces;

namespace TaltaDex.TaltaDex.dependencyServices
{
    public interface IBluetoothServices
    {
        Task<bool> EnableBluetooth();
        ICollection<ISKBluetoothDevice> GetPairedDevices();
        ISKBluetoothDevice GetDeviceByAddress(string address);
    }

    public interface IPlatformServices
    {
        void StayAwake(bool status);
        bool KeepWiFiAwake(bool status);
        /// <summary>
        /// Besides its bool return, SendMail answers through sendResult with a bool and a string.
        /// </summary>
        bool SendMail(string to, string cc, string ccn, string subject, string body, bool isHtml, string[] attachmentsPath, Action<bool, string> sendResult);
        bool ShareFile(string filePath);
        bool ShareFile(string filePath, string mime);
        bool ShareUrl(string url);
        bool OpenFile(string filePath, string mime);
        bool WatermarkImage(string imagePath, string watermarkPath, string outputPath);
        bool FrameImage(string imagePath, string framePath, string outputPath, ImageFramingOptions options);
        Size GetImageSize(string imagePath);
        bool AutorotateImageAtPath(string imagePath);
        bool SaveImageAsJpeg(string imagePath, string outputPath, float quality);
        /// <summary>
        /// The optional flags all default to true, so a call that gives only the paths and size
        /// passes true for maintainAspect, allowEnlarge and autoRotate.
        /// </summary>
        bool CreateImageThumb(string imagePath, string outputPath, Size size, bool maintainAspect = true, bool allowEnlarge = true, bool autoRotate = true);
    }

    public interface ISocialServices
    {
        /// <summary>
        /// Each login callback carries a bool, a string and an SKLoginResult, while the logout
        /// callbacks leave out the result.
        /// </summary>
        void Init(Action<bool, string, SKLoginResult> loginResult);
        void FbLogin(Action<bool, string, SKLoginResult> loginResult);
        void GoogleLogin(Action<bool, string, SKLoginResult> loginResult);
        void GoogleLogout(Action<bool, string> logoutResult);
        void FbLogout(Action<bool, string> logoutResult);
    }

    public enum ImageFramingOptions
    {
        Full = 0,
        TopLeft = 1,
        TopRight = 2,
        BottomLeft = 3,
        BottomRight = 4,
        FillFrame = 5,
    }
}

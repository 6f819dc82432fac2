// Stand-in for the Android host (plain): the app package's assets, files under the package folder's assets/.
using System;
using System.IO;

namespace Android.Content.Res
{
    public partial class AssetManager : Java.Lang.Object
    {
        // The app package's folder (the host's build output unless set).
        public static string PackagePath { get; set; } = AppContext.BaseDirectory;

        public Stream Open(string fileName) { return File.OpenRead(Path.Combine(PackagePath, "assets", fileName)); }

        public AssetFileDescriptor OpenFd(string fileName)
        {
            var file = new FileInfo(Path.Combine(PackagePath, "assets", fileName));
            if (!file.Exists)
                throw new FileNotFoundException(fileName);
            return new AssetFileDescriptor(new Java.IO.FileDescriptor(file.FullName), 0, file.Length);
        }
    }

    // An asset's part of the package file.
    public class AssetFileDescriptor : Java.Lang.Object
    {
        internal AssetFileDescriptor(Java.IO.FileDescriptor fd, long startOffset, long length) { FileDescriptor = fd; StartOffset = startOffset; Length = length; }

        public Java.IO.FileDescriptor FileDescriptor { get; }
        public long StartOffset { get; }
        public long Length { get; }

        // The host keeps no file open for it.
        public void Close() { }
    }
}

namespace Android.Content
{
    public partial class Context
    {
        static readonly Android.Content.Res.AssetManager assets = new Android.Content.Res.AssetManager();

        public Android.Content.Res.AssetManager Assets { get { return assets; } }
    }
}

namespace Android.Content
{
    public partial class Context
    {
        public const string WifiService = "wifi";

        // The app's package: the host's entry program unless set.
        public static string AppPackageName { get; set; } = System.Reflection.Assembly.GetEntryAssembly()?.GetName().Name;

        public string PackageName { get { return AppPackageName; } }
    }
}

// Stand-in for the Android host (plain): Java files and input streams over the machine's files.
namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public File(string pathname) { Path = pathname; }

        public string Path { get; }
    }

    // An open file: the stream reading it.
    public class FileDescriptor : Java.Lang.Object
    {
        internal FileDescriptor(System.IO.Stream stream) { Stream = stream; }

        public System.IO.Stream Stream { get; }
    }

    public class FileInputStream : Java.Lang.Object
    {
        public FileInputStream(File file) { FD = new FileDescriptor(System.IO.File.OpenRead(file.Path)); }

        public FileDescriptor FD { get; }

        public void Close() { FD.Stream.Dispose(); }
    }
}

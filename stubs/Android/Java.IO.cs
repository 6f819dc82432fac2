// Stand-in for the Android host (plain): Java files and file streams over the machine's files.
using System.IO;

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public File(string pathname) { Path = pathname; }

        public string Path { get; }
    }

    // An open file, by its path.
    public class FileDescriptor : Java.Lang.Object
    {
        internal FileDescriptor(string path) { Path = path; }

        internal string Path { get; }
    }

    public class FileInputStream : Java.Lang.Object
    {
        readonly FileStream stream;

        // A missing file is refused at once, as in Java.
        public FileInputStream(File file)
        {
            if (!System.IO.File.Exists(file.Path))
                throw new FileNotFoundException(file.Path + " (No such file or directory)");
            stream = System.IO.File.OpenRead(file.Path);
            FD = new FileDescriptor(file.Path);
        }

        public FileDescriptor FD { get; }

        public void Close() { stream.Dispose(); }
    }
}

using System;
using System.IO;

namespace TaltaDex.Helpers
{
    /// <summary>
    /// File system helpers. Failures are logged and reported as false, 0 or null, except
    /// OpenStreamFromResource, which throws when the file is missing.
    /// </summary>
    public static class SKFSUtils
    {
        /// <summary>
        /// Joins with a single '/', so it serves for URLs too.
        /// </summary>
        public static string AppendPathComponent(string path, string component)
        {
            if (string.IsNullOrEmpty(path))
            {
                return component;
            }
            if (string.IsNullOrEmpty(component))
            {
                return path;
            }
            return path.TrimEnd('/') + "/" + component.TrimStart('/');
        }

        public static string LastPathComponent(string path)
        {
            return Path.GetFileName(path);
        }

        public static string RemoveExtension(string path)
        {
            return Path.ChangeExtension(path, null);
        }

        public static bool FileExistsAtPath(string path)
        {
            return path != null && File.Exists(path);
        }

        public static bool DeleteFileAtPath(string path)
        {
            try
            {
                if (FileExistsAtPath(path))
                {
                    File.Delete(path);
                    return true;
                }
            }
            catch (Exception e)
            {
                SKLog.log(e);
            }
            return false;
        }

        public static bool MoveFile(string srcPath, string dstPath, bool overwrite)
        {
            try
            {
                File.Move(srcPath, dstPath, overwrite);
                return true;
            }
            catch (Exception e)
            {
                SKLog.log(e);
            }
            return false;
        }

        public static long GetFileSizeForFileAtPath(string path)
        {
            return FileExistsAtPath(path) ? new FileInfo(path).Length : 0;
        }

        public static DateTime? GetNullableLastModifyTimeForFileAtPath(string path)
        {
            if (FileExistsAtPath(path))
            {
                return File.GetLastWriteTime(path);
            }
            return null;
        }

        /// <summary>
        /// Creates the folder and its parents; with lastIsFile the last component is a file name
        /// and only its folder is created.
        /// </summary>
        public static bool CreateFoldersAtPath(string path, bool lastIsFile)
        {
            try
            {
                Directory.CreateDirectory(lastIsFile ? Path.GetDirectoryName(path) : path);
                return true;
            }
            catch (Exception e)
            {
                SKLog.log(e);
            }
            return false;
        }

        /// <summary>
        /// Opens a resource file shipped beside the app, by its relative path.
        /// </summary>
        public static StreamReader OpenStreamFromResource(string relativePath)
        {
            return new StreamReader(Path.Combine(AppContext.BaseDirectory, relativePath));
        }
    }
}

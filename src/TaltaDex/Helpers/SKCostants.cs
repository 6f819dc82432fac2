using System;

namespace TaltaDex.Helpers
{
    /// <summary>
    /// Device and app constants, and the app folders (Documents, Support, Cache) under BasePath,
    /// each created on first use.
    /// </summary>
    public static class SKCostants
    {
        private static string basePath = null;

        /// <summary>
        /// Set by the host before first use; by default a folder named after the app under the
        /// user's local application data (or the temp folder when there is none).
        /// </summary>
        public static string BasePath
        {
            get
            {
                if (basePath == null)
                {
                    string root = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create);
                    basePath = SKFSUtils.AppendPathComponent(string.IsNullOrEmpty(root) ? System.IO.Path.GetTempPath() : root, PackageName);
                }
                return basePath;
            }
            set
            {
                basePath = value;
            }
        }

        public static string DocumentsPath { get { return folderAtPath("Documents"); } }
        public static string ApplicationSupportPath { get { return folderAtPath("Support"); } }
        public static string CachePath { get { return folderAtPath("Cache"); } }

        private static string folderAtPath(string name)
        {
            string path = SKFSUtils.AppendPathComponent(BasePath, name);
            SKFSUtils.CreateFoldersAtPath(path, false);
            return path;
        }

        public static string PackageName { get; } = typeof(SKCostants).Assembly.GetName().Name;
        public static string AppVersion { get; } = typeof(SKCostants).Assembly.GetName().Version.ToString();
        public static string Device { get; } = Environment.MachineName;
        public static string SystemVersion { get; } = Environment.OSVersion.VersionString;
        public static string UserAgent { get { return PackageName + "/" + AppVersion + " (" + Device + "; " + SystemVersion + ")"; } }
        public static int DeviceWidth { get; set; }

        /// <summary>
        /// Id of this installation: made on first use and kept in the app properties.
        /// </summary>
        public static string GUID
        {
            get
            {
                string guid = SKProperties.GetValue("DeviceGUID");
                if (string.IsNullOrEmpty(guid))
                {
                    guid = Guid.NewGuid().ToString();
                    SKProperties.SetValue("DeviceGUID", guid, null, true);
                }
                return guid;
            }
        }

        /// <summary>
        /// Called by the first activity: makes the app folders.
        /// </summary>
        public static void initSharedInstance(Android.Content.Context context)
        {
            folderAtPath("Documents");
            folderAtPath("Support");
            folderAtPath("Cache");
        }
    }
}

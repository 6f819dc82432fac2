// Stand-in for the Android host (plain): shared preferences, one file of string values per name in the app's data
// folder, kept when the app starts again.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace Android.Content
{
    public enum FileCreationMode { Private = 0 }

    public interface ISharedPreferences
    {
        string GetString(string key, string defValue);
        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutString(string key, string value);
        bool Commit();
    }

    public partial class Context
    {
        static readonly Dictionary<string, SharedPreferences> preferences = new Dictionary<string, SharedPreferences>();

        // The app's private data folder.
        public static string DataDir { get; set; } = Path.Combine(Path.GetTempPath(), "android-data");

        public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode)
        {
            lock (preferences)
            {
                string file = Path.Combine(DataDir, "shared_prefs", name + ".json");
                if (!preferences.TryGetValue(file, out var prefs))
                    preferences[file] = prefs = new SharedPreferences(file);
                return prefs;
            }
        }

        class SharedPreferences : Java.Lang.Object, ISharedPreferences
        {
            readonly string file;
            readonly Dictionary<string, string> values;

            public SharedPreferences(string file)
            {
                this.file = file;
                values = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
            }

            public string GetString(string key, string defValue)
            {
                lock (values)
                    return values.TryGetValue(key, out var value) ? value : defValue;
            }

            public ISharedPreferencesEditor Edit() { return new Editor(this); }

            class Editor : Java.Lang.Object, ISharedPreferencesEditor
            {
                readonly SharedPreferences prefs;
                readonly Dictionary<string, string> changes = new Dictionary<string, string>();

                public Editor(SharedPreferences prefs) { this.prefs = prefs; }

                public ISharedPreferencesEditor PutString(string key, string value) { changes[key] = value; return this; }

                public bool Commit()
                {
                    lock (prefs.values)
                    {
                        foreach (var change in changes)
                            prefs.values[change.Key] = change.Value;
                        Directory.CreateDirectory(Path.GetDirectoryName(prefs.file));
                        File.WriteAllText(prefs.file, JsonSerializer.Serialize(prefs.values));
                    }
                    return true;
                }
            }
        }
    }
}

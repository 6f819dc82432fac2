// Stand-in for the Android host (plain): the app package's resources, as its res/ folder has them: drawables and mipmaps
// (files, by name), strings (values*/strings.xml, one folder per locale, values/ the default). Each name of a type has
// its id; the locales are those of the values-* folders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Android.Content.Res
{
    public partial class Resources
    {
        static readonly string[] types = { "drawable", "mipmap", "string" };

        static string Res { get { return Path.Combine(AssetManager.PackagePath, "res"); } }

        // Folders of the type, the default first ("drawable", "drawable-hdpi", ...).
        static IEnumerable<DirectoryInfo> Folders(string type)
        {
            var res = new DirectoryInfo(Res);
            string folder = type == "string" ? "values" : type;
            return res.Exists ? res.GetDirectories().Where(d => d.Name == folder || d.Name.StartsWith(folder + "-")).OrderBy(d => d.Name.Length) : Enumerable.Empty<DirectoryInfo>();
        }

        static Dictionary<string, string> Strings(DirectoryInfo folder)
        {
            string file = Path.Combine(folder.FullName, "strings.xml");
            if (!File.Exists(file))
                return new Dictionary<string, string>();
            return XDocument.Load(file).Root.Elements("string").ToDictionary(e => (string)e.Attribute("name"), e => e.Value);
        }

        static List<string> Names(string type)
        {
            var names = type == "string"
                ? Folders(type).SelectMany(f => Strings(f).Keys)
                : Folders(type).SelectMany(f => f.GetFiles().Select(file => Path.GetFileNameWithoutExtension(file.Name)));
            return names.Distinct().OrderBy(n => n, StringComparer.Ordinal).ToList();
        }

        // 0 when the package has no such resource.
        public int GetIdentifier(string name, string defType, string defPackage)
        {
            int type = Array.IndexOf(types, defType);
            int index = type < 0 ? -1 : Names(defType).IndexOf(name);
            return index < 0 ? 0 : 0x7f000000 | (type + 1) << 16 | index;
        }

        // The string in the configuration's locale (language and region, then language), else the default.
        public string GetString(int id)
        {
            var names = (id >> 16 & 0xff) == Array.IndexOf(types, "string") + 1 ? Names("string") : null;
            int index = id & 0xffff;
            if (names != null && index < names.Count)
            {
                var locale = Configuration.Locale;
                string[] wanted = { "values-" + locale.Language + "-r" + locale.Country, "values-" + locale.Language, "values" };
                foreach (var folder in wanted.Select(w => Folders("string").FirstOrDefault(f => f.Name == w)).Where(f => f != null))
                    if (Strings(folder).TryGetValue(names[index], out var value))
                        return value;
            }
            throw new NotFoundException("String resource ID #0x" + id.ToString("x"));
        }

        public void UpdateConfiguration(Configuration config, Android.Util.DisplayMetrics metrics)
        {
            Configuration.Locale = config.Locale;
        }

        // The locales of the values-* folders ("it", "pt-BR").
        internal static string[] Locales()
        {
            return Folders("string").Select(f => f.Name).Where(n => n != "values").Select(n => n.Substring(7).Replace("-r", "-")).ToArray();
        }

        public class NotFoundException : Exception
        {
            public NotFoundException(string message) : base(message) { }
        }
    }

    public partial class AssetManager
    {
        public string[] GetLocales() { return Resources.Locales(); }
    }
}

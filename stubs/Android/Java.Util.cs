// Stand-in for the Android host (plain): java.util.Locale over .NET cultures.
using System.Globalization;

namespace Java.Util
{
    public partial class Locale : Java.Lang.Object
    {
        readonly CultureInfo culture;

        public Locale(string language) { culture = new CultureInfo(language ?? ""); }

        // The device's language: the host's current UI culture.
        public static Locale Default { get; set; } = new Locale(CultureInfo.CurrentUICulture.Name);

        public string Language { get { return culture.TwoLetterISOLanguageName == "iv" ? "" : culture.TwoLetterISOLanguageName; } }
    }
}

// Stand-in for the Android host (plain): a locale's country and names, from the .NET culture.
using System.Globalization;

namespace Java.Util
{
    public partial class Locale
    {
        public string Country { get { return culture.IsNeutralCulture || culture.Name == "" ? "" : new RegionInfo(culture.Name).TwoLetterISORegionName; } }
        public string ISO3Language { get { return culture.Name == "" ? "" : culture.ThreeLetterISOLanguageName; } }
        public string DisplayName { get { return culture.DisplayName; } }

        // The language's and country's names in the language of the locale given (its own, or English).
        public string GetDisplayLanguage(Locale inLocale)
        {
            var language = culture.IsNeutralCulture ? culture : culture.Parent;
            return inLocale.Language == Language ? language.NativeName : language.EnglishName;
        }

        public string GetDisplayCountry(Locale inLocale)
        {
            if (Country == "")
                return "";
            var region = new RegionInfo(culture.Name);
            return inLocale.Language == Language ? region.NativeName : region.EnglishName;
        }
    }
}

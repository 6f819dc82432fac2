/*
 * Holds app-wide constants and lookups: category, document and image type ids, HTML fragments for
 * section dividers, language settings, difficulty, duration and distance steps, and tables that
 * map feature names to type ids and display formats. BASE_HTML_STYLE is the only member with
 * logic; it is built on first read and then reused.
 */
using System;
using System.Collections.Generic;
using FFImageLoading.Forms;
using Xamarin.Forms;
using DorviNor.Helpers;
using SymeNia.SymeNia;

namespace FormsApp
{ 
    /// <summary>
    /// Define global properties
    /// </summary>
    public static class Global
    {
        public const int CategoryHomeMenuId = 55;
        public const int CategoryRegionMenuId = 56;
        public const int CategoryMyBestId = 65;

        public const int DocumentProjectId = 2979;
        public const int DocumentInfoId = 2988;
        public const int PrivacyInfoId = 33;
        
        public const int DocumentMainImageTypeId = 13;
        public const int DocumentSecondaryImageTypeId = 14;
        public const int DocumentPartnerImageTypeId = 15;
        public const int DocumentTextImageTypeId = 8;

        /// <summary>
        /// Opens a centered heading over a horizontal rule. Text placed between this and
        /// HTML_DIVIDER_END becomes the heading, which is 400px wide and centered by its -200px
        /// margin.
        /// </summary>
        public const string HTML_DIVIDER_START = "<br/><div style=\"position: relative;height: 20px;\"><hr style=\"position: absolute; width:100%;\"><div style=\"position: absolute; width:400px; left:50%; background-color:white; text-align:center; margin-left:-200px; font-family=Oswald; font-size:23pt; font-weight:bold;transform: scale(1, 1.5);letter-spacing: -2px;\">";
        public const string HTML_DIVIDER_END = "</div></div><br/>";

        public static string DefaultLang = "it";
        public static readonly string[] AvailableLangs = new[] { "it" };

        public static string GoogleMapsApiKey = "YOUR_GOOGLE_MAPS_API_KEY";

        /// <summary>
        /// Has three entries, as difficultiesCodes does, in matching order, so one index reads both
        /// arrays.
        /// </summary>
        public static readonly string[] difficulties = new string[]{
            "easy",
            "medium",
            "difficult"
        };

        public static readonly string[] difficultiesCodes = new string[]{
            "T",
            "E",
            "EE"
        };

        /// <summary>
        /// The duration steps in hours and the distance steps in km (the " H" and " Km" suffixes
        /// below).
        /// </summary>
        public static readonly int[] durations = new int[] {
            2,
            4,
            8,
        };

        public static readonly int[] distances = new int[] {
            5,
            10,
            20,
            50
        };

        private static string base_html_style = null;

        public static string BASE_HTML_STYLE
        {
            get
            {
                // Built once and cached: the embedded header read from the resource, followed by a
                // body font-size rule of 17 dip converted to pixels. The doubled braces are
                // literal braces in string.Format. If dipToPx(17) returned 51, the rule would read
                // body {font-size: 51px;}.
                if (base_html_style == null)
                {
                    base_html_style =
                        DorviNor.Helpers.StringResourceExtension.GetStringFromResource("Styles.CustomHtmlHeaderDroid.html") +
                        string.Format("<style type=\"text/css\">body {{font-size: {0}px;}}</style>", SymeNia.SKAndroidHelper.dipToPx(17));
                }
                return base_html_style;
            }
        }


        /// <summary>
        /// Maps a feature name to its type id.
        /// </summary>
        public static readonly Dictionary<string, int> FeatureDecodeDictionary = new Dictionary<string, int>
        {
            {"start", 13},
            {"stop", 31},
            {"region", 32},
            {"difficulty", 9},
            {"climb", 12},
            {"length", 11},
            {"duration", 10},
        };

        /// <summary>
        /// Formatters by feature name. A null value is treated as empty, so a length of "12" shows
        /// as "12 Km" and a null duration as " H". Names not in the table have no formatter.
        /// </summary>
        public static readonly Dictionary<string, Func<string, string>> FeatureFormatDictionary = new Dictionary<string, Func<string, string>>
        {
            {"climb", (value)=>{ return "▲ "+(value??""); } },
            {"length", (value)=>{ return (value!=null?value:"")+" Km"; } },
            {"duration", (value)=>{ return (value!=null?value:"")+" H"; } }
        };
    }
}

/*
 * Holds an Android text style as a typeface, style flags, size and size unit, and applies it to a
 * TextView. Typefaces loaded from asset files are cached in a static dictionary shared by all
 * instances, so each font file name is read from the assets once.
 */
using System.Collections.Generic;

using Android.Graphics;
using Android.Util;
using Android.Widget;

using Android.App;

using TaltaDex;

namespace SymeNia
{
    public class SKDroidFont
    {
        public static string fontsDir
        {
            get;
            set;
        } = "Fonts/";
        /// <summary>
        /// Keyed by the value given to font, without fontsDir, so changing fontsDir later still
        /// returns faces cached under the old folder.
        /// </summary>
        protected static Dictionary<string, Typeface> _typeFaceCache = new Dictionary<string, Typeface>();

        public float size
        {
            set;
            get;
        }
        public Typeface face
        {
            set;
            get;
        }
        public TypefaceStyle style
        {
            set;
            get;
        }
        public ComplexUnitType unitType
        {
            set;
            get;
        } = Android.Util.ComplexUnitType.Dip;
        public string font
        {
            set
            {
                // A null value is ignored; a failed asset load is logged and leaves face as it
                // was, and only non-null faces are added to the cache.
                if (value != null)
                {
                    if (_typeFaceCache.ContainsKey(value))
                    {
                        face = _typeFaceCache[value];
                    }
                    else 
                    {
                        try
                        {
                            face = Typeface.CreateFromAsset(Application.Context.Assets, SKDroidFont.fontsDir + value);
                            if (face != null)
                            {
                                _typeFaceCache[value] = face;
                            }
                        }
                        catch (System.Exception e)
                        {
                            SKLog.log(e);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Style is not set here, so it keeps the enum default, Normal.
        /// </summary>
        public SKDroidFont(string fontFile, float size)
        {
            font = fontFile;
            this.size = size;
        }

        public static SKDroidFont FromFile(string fontFile, float size)
        {
            return new SKDroidFont(fontFile, size);
        }

        public SKDroidFont(float size, bool bold, bool italic)
        {
            face = Typeface.SansSerif;
            this.size = size;
            this.style = TypefaceStyle.Normal;
            // Bold and italic combine: both set gives Bold | Italic, the bold-italic style.
            if (bold)
            {
                this.style = TypefaceStyle.Bold;
            }
            if (italic)
            {
                this.style = this.style | TypefaceStyle.Italic;
            }
        }

        public static SKDroidFont SystemFont(float size, bool bold, bool italic = false)
        {
			return new SKDroidFont(size, bold, italic);
        }

        public bool applyToTextView(TextView tv)
        {
            if (tv != null)
            {
                if (face != null)
                {
                    tv.SetTypeface(face, style);
                }
                // A size of zero or less leaves the view's text size alone; the result is true for
                // any non-null view even when nothing was applied.
                if (size > 0)
                {
                    tv.SetTextSize(unitType, size);
                }
                return true;
            }
            return false;
        }
    }
}

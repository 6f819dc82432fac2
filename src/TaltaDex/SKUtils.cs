/*
 * Collects static helpers used across the app: fitting sizes inside frames, converting and
 * blending hex colours, hashing strings, formatting values as SQL literal text, reading reader
 * columns with fallbacks, and parsing numbers, dates and URLs. The colour helpers parse through
 * HexToRgba255 and print through HexFromRgb, and the centred layout methods build on the
 * aspect-fit ones. The SQL formatters return fragments meant to be concatenated into query text.
 * The reader getters catch failures and return the caller's default instead of throwing.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Linq;
using System.Data;
using System.Data.Common;
using Xamarin.Forms;

namespace TaltaDex
{
    public class SKUtils
    {
        /// <summary>
        /// Scales by the smaller of the two ratios so both sides fit, enlarging as well as
        /// shrinking. For example, inner 200x100 in outer 100x100 gives min(1.0, 0.5) = 0.5 and a
        /// result of 100x50.
        /// </summary>
        public static Xamarin.Forms.Size AspectFit(Xamarin.Forms.Size inner, Xamarin.Forms.Size outer)
        {
            double scaleFactor = Math.Min(outer.Height / inner.Height, outer.Width / inner.Width);
            return new Xamarin.Forms.Size(inner.Width * scaleFactor, inner.Height * scaleFactor);
        }


        public static Xamarin.Forms.Rectangle CenteredAspectFit(Xamarin.Forms.Size inner, Xamarin.Forms.Size outer)
        {
            Xamarin.Forms.Size newSize = AspectFit(inner, outer);
            // The offsets split the leftover space evenly and are floored. Continuing the 100x50
            // example, x is 0 and y is floor(50 / 2) = 25.
            return new Xamarin.Forms.Rectangle(Math.Floor((outer.Width - newSize.Width) / 2), Math.Floor((outer.Height - newSize.Height) / 2), newSize.Width, newSize.Height);
        }

        public static String stringFromFormsColor(Xamarin.Forms.Color color)
        {
            int R = (int)(color.R * 255.0f);
            int G = (int)(color.G * 255.0f);
            int B = (int)(color.B * 255.0f);
            int A = (int)(color.A * 255.0f);
            // Each channel is truncated after scaling to 0–255, and the string puts alpha first,
            // so opaque pure red becomes #FFFF0000.
            return String.Format("#{0:X2}{1:X2}{2:X2}{3:X2}", A, R, G, B);
        }

        public static double DegreesToRadians(double angle)
        {
            return angle / 180.0 * Math.PI;
        }

        public static double RadiansToDegrees(double angle)
        {
            return angle * (180.0 / Math.PI);
        }

        public static string mobileHtmlStringForBody(string body)
        {
            if (body == null)
            {
                return "";
            }
            // The page fixes the viewport scale and caps image width at the page width. The whole
            // page is logged at INFO level before it is returned, and a null body returns an empty
            // string.
            string str = "<!DOCTYPE HTML>\n<html><head><meta name=\"msapplication-tap-highlight\" content=\"no\" />" +
                         "<meta name=\"viewport\" content=\"user-scalable=no, initial-scale=1, maximum-scale=1, minimum-scale=1, width=device-width, target-densitydpi=device-dpi\" />"
                         + "<style>img{max-width:100% !important; height:auto !important;}</style>"
                         + "</head><body>" + body + "</body>";

            SKLog.info(str);
            return str;
        }
        public static string mobileHtmlStringForBodyTransparent(string body)
        {
            if (body == null)
            {
                return "";
            }
            // Builds the same page as mobileHtmlStringForBody, except that the body background is
            // transparent.
            string str = "<!DOCTYPE HTML>\n<html><head><meta name=\"msapplication-tap-highlight\" content=\"no\" />" +
                         "<meta name=\"viewport\" content=\"user-scalable=no, initial-scale=1, maximum-scale=1, minimum-scale=1, width=device-width, target-densitydpi=device-dpi\" />"
                         + "<style>img{max-width:100% !important; height:auto !important;}</style>"
                         + "</head><body style=\"background-color: transparent;\">" + body + "</body>";

            SKLog.info(str);
            return str;
        }

        /// Parses a hex-notation color into its RGBA constituent parts.
        public static void HexToRgba255(string hexColor, out int red, out int green, out int blue, out int alpha)
        {
            // The defaults are opaque black, and they are returned unchanged for null, empty or
            // unsupported lengths.
            red = 0;
            green = 0;
            blue = 0;
            alpha = 255;

            if (string.IsNullOrEmpty(hexColor))
            {
                return;
            }

            // Every # is removed, not only a leading one.
            if (hexColor.IndexOf('#') != -1)
            {
                hexColor = hexColor.Replace("#", "");
            }

            // Six or eight digits are read as RRGGBB with an optional AA. Any non-hex character
            // makes int.Parse throw FormatException.
            if (hexColor.Length == 6 || hexColor.Length == 8)
            {
                red = int.Parse(hexColor.Substring(0, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
                green = int.Parse(hexColor.Substring(2, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
                blue = int.Parse(hexColor.Substring(4, 2), System.Globalization.NumberStyles.AllowHexSpecifier);

                if (hexColor.Length == 8)
                {
                    alpha = int.Parse(hexColor.Substring(6, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
                }
            }
            else if (hexColor.Length == 3)
            {
                // The short form doubles each digit, so F80 gives 255, 136 and 0, and alpha stays
                // 255.
                red = int.Parse(hexColor[0].ToString() + hexColor[0].ToString(), System.Globalization.NumberStyles.AllowHexSpecifier);
                green = int.Parse(hexColor[1].ToString() + hexColor[1].ToString(), System.Globalization.NumberStyles.AllowHexSpecifier);
                blue = int.Parse(hexColor[2].ToString() + hexColor[2].ToString(), System.Globalization.NumberStyles.AllowHexSpecifier);
            }
        }
        /// <summary>
        /// Scales the 0–255 components to 0–1, so hex 80 (128) becomes about 0.502.
        /// </summary>
        public static void HexToRgba(string hexColor, out float red, out float green, out float blue, out float alpha)
        {
            int ret_red, ret_green, ret_blue, ret_alpha;
            HexToRgba255(hexColor, out ret_red, out ret_green, out ret_blue, out ret_alpha);
            red = ret_red / 255.0f;
            green = ret_green / 255.0f;
            blue = ret_blue / 255.0f;
            alpha = ret_alpha / 255.0f;
        }


        // String hex from red, green, blue components
        public static string HexFromRgb(int red, int green, int blue)
        {
            // The output has no # and uses uppercase digits. Values above 255 would print more
            // than two digits, so callers here pass only clamped or averaged 0–255 values.
            return red.ToString("X2") + green.ToString("X2") + blue.ToString("X2");
        }

        public static string ChangeHexLuminosity(string hexColor, float lum)
        {
            int red, green, blue, a;
            SKUtils.HexToRgba255(hexColor, out red, out green, out blue, out a);

            // Each channel is multiplied by 1 + lum, clamped to 0–255 and rounded. For example,
            // 808080 with lum 0.5 gives 128 + 64 = 192, which is C0C0C0, and lum -1 gives black.
            // Alpha is parsed but dropped.
            red = (int)Math.Round(Math.Min(Math.Max(0.0f, (red) + (red) * lum), 255.0f));
            green = (int)Math.Round(Math.Min(Math.Max(0.0f, (green) + (green) * lum), 255.0f));
            blue = (int)Math.Round(Math.Min(Math.Max(0.0f, (blue) + (blue) * lum), 255.0f));

            return SKUtils.HexFromRgb(red, green, blue);
        }

        // https://www.compuphase.com/cmetric.htm
        public static double distanceBetweenRgb(int r1, int g1, int b1, int r2, int g2, int b2)
        {
            // A weighted distance where the red and blue weights depend on the mean red. The
            // shifts by 8 divide by 256, and long arithmetic keeps the products from overflowing
            // int. For black against white, rmean is 127, the terms are 162308, 260100 and 162562,
            // and the distance is about 764.8.
            long rmean = ((long)r1 + (long)r2) / 2;
            long r = (long)r1 - (long)r2;
            long g = (long)g1 - (long)g2;
            long b = (long)b1 - (long)b2;
            return Math.Sqrt((((512 + rmean) * r * r) >> 8) + 4 * g * g + (((767 - rmean) * b * b) >> 8));
        }

        public static double distanceBetweenHex(string hex1, string hex2)
        {
            int r1, g1, b1;
            int r2, g2, b2;
            int dummy;
            // Alpha is ignored, and a string that HexToRgba255 cannot parse by length counts as
            // black.
            SKUtils.HexToRgba255(hex1, out r1, out g1, out b1, out dummy);
            SKUtils.HexToRgba255(hex2, out r2, out g2, out b2, out dummy);
            return distanceBetweenRgb(r1, g1, b1, r2, g2, b2);
        }

        public static string mixHexColours(string hex1, string hex2, float percent)
        {
            int r1, g1, b1;
            int r2, g2, b2;
            int dummy;
            SKUtils.HexToRgba255(hex1, out r1, out g1, out b1, out dummy);
            SKUtils.HexToRgba255(hex2, out r2, out g2, out b2, out dummy);
            return mixRgbColours(r1, g1, b1, r2, g2, b2, percent);
        }

        public static string mixRgbColours(int r1, int g1, int b1, int r2, int g2, int b2, float percent)
        {
            // The expression reduces to w = percent, the weight of the second colour: 0 returns
            // the first colour and 1 the second. For example, 0.25 between 000000 and FFFFFF gives
            // 63.75, rounded to 64, which is 404040.
            float w = ((percent * 2 - 1) + 1) / 2;
            float w1 = 1 - w;
            int red = (int)Math.Round(r1 * w1 + r2 * w);
            int green = (int)Math.Round(g1 * w1 + g2 * w);
            int blue = (int)Math.Round(b1 * w1 + b2 * w);
            return HexFromRgb(red, green, blue);
        }

        public static object getWeakObject(WeakReference reference)
        {
            // Returns null when no reference exists or its target has been collected.
            if (reference == null || reference.Target == null || !reference.IsAlive)
            {
                return null;
            }
            return reference.Target;
        }
        public static void setWeakObject(ref WeakReference reference, object obj)
        {
            // Creates the reference through ref on first use. After that it retargets the existing
            // object, so every holder of that same WeakReference sees the new target.
            if (reference == null)
            {
                reference = new WeakReference(obj);
            }
            else
            {
                reference.Target = obj;
            }
        }

        /// <summary>
        /// Hashes the UTF-8 bytes and prints each byte as two hex digits, 32 characters in all. The
        /// digits are uppercase unless lowerCase is set, and null input gives null.
        /// </summary>
        public static string md5(string input, bool lowerCase = false)
        {

            if (input == null)
            {
                return null;
            }

            MD5 md5 = System.Security.Cryptography.MD5.Create();

            byte[] inputBytes = System.Text.Encoding.UTF8.GetBytes(input);
            byte[] hash = md5.ComputeHash(inputBytes);
            System.Text.StringBuilder sb = new StringBuilder();
            for (int i = 0; i < hash.Length; i++)
            {
                sb.Append(hash[i].ToString(lowerCase ? "x2" : "X2"));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Uses the same scheme as md5 but with SHA-256, giving 64 hex characters.
        /// </summary>
        public static string sha256(string input, bool lowerCase = false)
        {
            if (input == null)
            {
                return null;
            }

            SHA256Managed sha256Managed = new SHA256Managed();

            byte[] inputBytes = System.Text.Encoding.UTF8.GetBytes(input);
            byte[] hash = sha256Managed.ComputeHash(inputBytes);
            System.Text.StringBuilder sb = new StringBuilder();
            for (int i = 0; i < hash.Length; i++)
            {
                sb.Append(hash[i].ToString(lowerCase ? "x2" : "X2"));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Doubles every single quote without adding surrounding quotes, so it's becomes it''s.
        /// Null becomes an empty string.
        /// </summary>
        public static string stringToSql(string value)
        {
            string result = "";
            if (value != null)
            {
                result = value.Replace("'", "''");
            }
            return result;
        }

        public static string stringToSql(TimeSpan? value)
        {
            string result = "";
            if (value != null)
            {
                // The whole span in milliseconds, so 1.5 seconds gives '1500'. Null gives an empty
                // string, not null.
                result = string.Format("'{0}'", (long)value.Value.TotalMilliseconds);
            }
            return result;
        }

        /// <summary>
        /// With allowNull false, a null value becomes the empty literal '' rather than the keyword
        /// null.
        /// </summary>
        public static string stringToQuotedSql(string value, bool allowNull = false)
        {
            if (allowNull && value == null)
            {
                return "null";
            }
            return "'" + stringToSql(value) + "'";
        }

        /// <summary>
        /// Wraps the escaped value for a contains-match. Null gives '%', which matches any text.
        /// </summary>
        public static string stringToQuotedLikeSql(string value)
        {
            if (value == null)
            {
                return "'%'";
            }
            return "'%" + stringToSql(value) + "%'";
        }

        public static string booleanToSql(bool value)
        {
            // True gives 1 and false gives 0, both unquoted.
            int valueInt = Convert.ToInt32(value);
            return valueInt.ToString();
        }

        /// <summary>
        /// Null becomes the keyword null; otherwise the result is 1 or 0.
        /// </summary>
        public static string booleanToSql(bool? value)
        {
            if (value == null)
            {
                return "null";
            }
            int valueInt = Convert.ToInt32(value.Value);
            return valueInt.ToString();
        }

        public static string doubleToSql(double dbl)
        {
            // The invariant culture keeps the decimal point a dot, so 1.5 prints as 1.5 even where
            // the current culture uses a comma.
            return dbl.ToString(CultureInfo.InvariantCulture);
        }
        public static string dateTimeToSQL(DateTime? datetime)
        {
            // Returns a quoted 24-hour timestamp through dateToSQLWithFormat; null gives the
            // keyword null.
            return dateToSQLWithFormat(datetime, "yyyy-MM-dd HH:mm:ss");
        }

        public static string dateToSQL(DateTime? datetime)
        {
            return dateToSQLWithFormat(datetime, "yyyy-MM-dd");
        }

        public static string dateToXML(DateTime? datetime)
        {
            // Unlike the SQL variants, null gives an empty string and the result is unquoted. No
            // culture is passed, so the current culture is used.
            if (datetime == null)
            {
                return "";
            }
            return datetime.Value.ToString("yyyy-MM-dd");
        }

        public static string hourToSQL(DateTime? datetime)
        {
            // Returns hours and minutes only, on a 24-hour clock, quoted.
            return dateToSQLWithFormat(datetime, "HH:mm");
        }

        /// <summary>
        /// Null gives the keyword null. Otherwise the value is formatted with the invariant culture
        /// and wrapped in single quotes.
        /// </summary>
        public static string dateToSQLWithFormat(DateTime? datetime, string format)
        {
            if (datetime == null)
            {
                return "null";
            }
            return "'" + datetime.Value.ToString(format, CultureInfo.InvariantCulture) + "'";
        }

        public static object notNullObject(object obj, object defaultValue)
        {
            // DBNull from a reader is treated the same as null.
            if (obj == null || obj is DBNull)
            {
                return defaultValue;
            }
            return obj;
        }

        /// <summary>
        /// Any failure, such as a missing column, a database NULL or a non-int type, is logged as a
        /// warning and the default is returned.
        /// </summary>
        public static int getDBInteger(DbDataReader rs, string key, int defaultValue)
        {
            try
            {
                return rs.GetInt32(rs.GetOrdinal(key));
            }
            catch (Exception e)
            {
                SKLog.warning(e);

                return defaultValue;
            }
        }

        public static DateTime? getDBDate(DbDataReader rs, string key, DateTime? defaultValue)
        {
            try
            {
                // Only a boxed DateTime is returned. DBNull or another type falls through to the
                // default, and exceptions go to SKLog.debug, which writes nothing.
                object obj = rs[key];
                if (obj is DateTime || obj is DateTime?)
                {
                    return (DateTime?)obj;
                }
            }
            catch (Exception e)
            {
                SKLog.debug(e);
            }
            return defaultValue;
        }

        /// <summary>
        /// Uses the same fallback pattern as getDBInteger, for a 64-bit column.
        /// </summary>
        public static long getDBLong(DbDataReader rs, string key, long defaultValue)
        {
            try
            {
                return rs.GetInt64(rs.GetOrdinal(key));
            }
            catch (Exception e)
            {
                SKLog.warning(e);

                return defaultValue;
            }
        }

        /// <summary>
        /// Uses the same fallback pattern, for a double column.
        /// </summary>
        public static double getDBDouble(DbDataReader rs, string key, double defaultValue)
        {
            try
            {
                return rs.GetDouble(rs.GetOrdinal(key));
            }
            catch (Exception e)
            {
                SKLog.warning(e);

                return defaultValue;
            }
        }

        /// <summary>
        /// Uses the same fallback pattern, for a boolean column.
        /// </summary>
        public static bool getDBBoolean(DbDataReader rs, string key, bool defaultValue)
        {
            try
            {
                return rs.GetBoolean(rs.GetOrdinal(key));
            }
            catch (Exception e)
            {
                SKLog.warning(e);

                return defaultValue;
            }
        }

        public static bool? getDBBoolean(DbDataReader rs, string key, bool? defaultValue)
        {
            try
            {
                // Unlike the non-nullable overload, a database NULL returns null instead of the
                // default. A value of another type, such as an integer 1, returns the default.
                object obj = rs[key];
                if (obj == null || obj is DBNull)
                {
                    return null;
                }
                else if (obj is bool)
                {
                    return (bool)obj;
                }
                return defaultValue;
            }
            catch (Exception e)
            {
                SKLog.warning(e);

                return defaultValue;
            }
        }

        public static string dateToString(DateTime? datetime)
        {
            // Without a culture argument, the / in the format is replaced by the current culture's
            // date separator. Null gives the text null.
            return dateToStringWithFormat(datetime, "dd/MM/yyyy");
        }

        public static string dateToStringWithFormat(DateTime? datetime, string format)
        {
            if (datetime == null)
            {
                return "null";
            }
            return datetime.Value.ToString(format);
        }

        /// <summary>
        /// Null gives the text null, as with dateToString.
        /// </summary>
        public static string hourToString(DateTime? datetime)
        {
            return hourToStringWithFormat(datetime, "HH:mm");
        }

        public static string hourToStringWithFormat(DateTime? datetime, string format)
        {
            if (datetime == null)
            {
                return "null";
            }
            return datetime.Value.ToString(format);
        }

        /// <summary>
        /// Returns null when number equals the sentinel. With the default 0, 0 gives null and 5
        /// gives "5".
        /// </summary>
        public static string nullBasedIntString(int number, int nullValue = 0)
        {
            if (number != nullValue)
            {
                return number.ToString();
            }
            return null;
        }


        public static string numericString(string str, string emptyValue = "0", int maxDecimals = 2, bool keepDotIfNoDecimals = false) {
            // Emptiness is tested before stripping, so text with no digits, such as abc, returns
            // an empty string rather than emptyValue.
            if (String.IsNullOrEmpty(str)) {
                return emptyValue;
            }
            // Commas become dots, and every character other than digits and dots is removed,
            // keeping a leading minus. For example, 12,5€ becomes 12.5.
            str = str.Replace(",", ".");
            bool isNegative = str.StartsWith("-");

            Regex rgx = new Regex("[^0-9.]");
            str = (isNegative ? "-" : "") + rgx.Replace(str, "");
                     

            int decimalsCount = 0;
            int indexOf = str.IndexOf('.');
            if (indexOf >= 0) {
                // Everything from a second dot on is cut, so 1.234.567 keeps 1.234.
                int indexOf2 = str.IndexOf('.', indexOf + 1);
                if (indexOf2 > 0) {
                    str = str.Substring(0, indexOf2);
                }

                // Digits past maxDecimals are truncated, not rounded, and the extra 1 keeps the
                // dot. With maxDecimals 2, 1.234 becomes 1.23 and -3.14159 becomes -3.14. With 0
                // the dot is dropped, so 12.5 gives 12, unless keepDotIfNoDecimals is set, which
                // gives 12.
                decimalsCount = (!keepDotIfNoDecimals && maxDecimals <= 0) ? 0 : 1;
                int finalCount = (indexOf + maxDecimals) + decimalsCount;
                if (str.Length > finalCount) {
                    str = str.Substring(0, finalCount);
                }
            }
            return str;
        }

        /// <summary>
        /// Returns 0 for any parse failure, including null input. Because every comma turns into a
        /// dot, 1,5 gives 1.5, but 1.234,5 fails and gives 0.
        /// </summary>
        public static double stringToDouble(string str)
        {
            double num = 0;
            try
            {
                num = Double.Parse(str.Replace(",", "."), CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {

            }
            return num;
        }

        /// <summary>
        /// Does the same conversion, but parse errors are thrown to the caller.
        /// </summary>
        public static double stringToDoubleUnsafe(string str)
        {
            return Double.Parse(str.Replace(",", "."), CultureInfo.InvariantCulture);
        }

        public static string getLastUrlPart(string str)
        {
            // Text without a slash is returned unchanged, query string included.
            if (str.Contains("/"))
            {
                if (str.Contains("?"))
                {
                    // Drops everything from the last ? and takes the last path segment, falling
                    // back to the one before it when the text ends in a slash. For example,
                    // a/b/c?x=1 gives c and a/b/ gives b.
                    str = str.Substring(0, str.LastIndexOf('?'));
                }
                var list = str.Split('/');
                str = list.LastOrDefault();
                if (str == "" && list.Length > 1)
                {
                    str = list[list.Length - 2];
                }
            }
            return str;
        }

        public static string MakeDbName(int UserId, string DbName)
        {
            // User id 7 with name x gives 7_x.
            return UserId.ToString() + "_" + DbName;
        }

        /// <summary>
        /// True when both are null, false when only one is, and otherwise first.Equals(second).
        /// </summary>
        public static bool NullEquals(object first, object second)
        {
            if (first == null && second == null)
            {
                return true;
            }
            else if (first == null && second != null || first != null && second == null)
            {
                return false;
            }
            return first.Equals(second);
        }

        /// <summary>
        /// A null on either side counts as a match, so a missing value acts as a wildcard.
        /// </summary>
        public static bool NullOrEquals(object first, object second)
        {
            if (first == null || second == null)
            {
                return true;
            }
            return first.Equals(second);
        }

        public static bool isMailAddressValid(string email)
        {
            if (email == null)
            {
                return false;
            }
            // The pattern is not anchored, so the check passes when any part of the text looks
            // like an address.
            return Regex.IsMatch(email, @"\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*");
        }

        public static int DateTimeToUnixTimestamp(DateTime dateTime)
        {
            // Subtraction ignores DateTime.Kind, so the argument is compared as if it were in the
            // same zone as the epoch value. The seconds are truncated to int.
            return (int)(dateTime - new DateTime(1970, 1, 1)).TotalSeconds;
        }

        /// <summary>
        /// These formats are tried by TryParseExact. The quoted space and T are literal separators,
        /// and the last two entries give midnight.
        /// </summary>
        public static string[] DATETIME_KNOWN_FORMATS = new string[] {
            "yyyy-MM-dd' 'HH:mm:ss",
            "yyyy-MM-dd'T'HH:mm:ss",
            "yyyy/MM/dd' 'HH:mm:ss",
            "yyyy/MM/dd'T'HH:mm:ss",
            "yyyy-MM-dd",
            "yyyy/MM/dd",
        };
        public static DateTime? DateTimeGuessingFormat(string dateTime)
        {
            // Leading, trailing and inner whitespace is allowed, and values without a zone are
            // taken as local time. Null or any non-matching text returns null.
            if (DateTime.TryParseExact(dateTime, DATETIME_KNOWN_FORMATS, CultureInfo.InvariantCulture,
                                        DateTimeStyles.AllowWhiteSpaces | DateTimeStyles.AssumeLocal, out DateTime outputDateTime))
            {
                return outputDateTime;
            }
            return null;
        }

        public static bool ListIsNullOrEmpty(IList list)
        {
            return list == null || list.Count == 0;
        }

        public static SizeF AspectFitF(SizeF inner, SizeF outer, bool canEnlarge = false)
        {
            // Unless canEnlarge is set, a size smaller than the frame in both dimensions is
            // returned unchanged. For example, 50x40 in 100x100 stays 50x40, while with canEnlarge
            // the factor min(2.5, 2) = 2 gives 100x80.
            if (!canEnlarge && (inner.Width < outer.Width) && (inner.Height < outer.Height))
            {
                return inner;
            }

            float scaleFactor = Math.Min(outer.Height / inner.Height, outer.Width / inner.Width);
            return new SizeF(inner.Width * scaleFactor, inner.Height * scaleFactor);
        }

        public static System.Drawing.Size AspectFit(System.Drawing.Size inner, System.Drawing.Size outer)
        {
            if ((inner.Width < outer.Width) && (inner.Height < outer.Height))
            {
                return inner;
            }

            // Integer sizes convert implicitly to SizeF, and the fitted size is floored back to
            // whole pixels.
            SizeF res = AspectFitF(inner, outer);
            return new System.Drawing.Size((int)Math.Floor(res.Width), (int)Math.Floor(res.Height));
        }

        public static RectangleF CenteredAspectFit(SizeF inner, SizeF outer)
        {
            // Never enlarges, unlike the Xamarin.Forms overload above.
            SizeF newSize = AspectFitF(inner, outer);
            return new RectangleF((float)Math.Floor((outer.Width - newSize.Width) / 2), (float)Math.Floor((outer.Height - newSize.Height) / 2), newSize.Width, newSize.Height);
        }

        public static RectangleF CenteredCropForAspect(SizeF frame, SizeF aspect)
        {
            // Finds the largest rectangle with aspect's proportions inside frame and centres it.
            // For example, frame 200x100 with aspect 4x3 gives a factor of 33.3, a size of
            // 133.3x100 and an x offset of floor(33.3) = 33.
            SizeF newSize = AspectFitF(aspect, frame, true);
            return new RectangleF((float)Math.Floor((frame.Width - newSize.Width) / 2), (float)Math.Floor((frame.Height - newSize.Height) / 2), newSize.Width, newSize.Height);
        }
    }
}

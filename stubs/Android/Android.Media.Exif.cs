// Stand-in for the Android host (plain): the EXIF tags of an image file, read by SkiaSharp's decoder.
using System.IO;
using SkiaSharp;

namespace Android.Media
{
    public enum Orientation { Undefined = 0, Normal = 1, FlipHorizontal = 2, Rotate180 = 3, FlipVertical = 4, Transpose = 5, Rotate90 = 6, Transverse = 7, Rotate270 = 8 }

    public class ExifInterface : Java.Lang.Object
    {
        public const string TagOrientation = "Orientation";

        readonly int orientation;

        // The orientation tag as the file has it (SkiaSharp's encoded origin numbers it as EXIF does).
        public ExifInterface(string filename)
        {
            using (var stream = File.OpenRead(filename))
            using (var codec = SKCodec.Create(stream))
                orientation = codec == null ? 0 : (int)codec.EncodedOrigin;
        }

        public int GetAttributeInt(string tag, int defaultValue)
        {
            return tag == TagOrientation && orientation > 0 ? orientation : defaultValue;
        }
    }
}

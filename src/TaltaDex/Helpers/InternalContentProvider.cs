using System;

namespace TaltaDex.Helpers
{
    /// <summary>
    /// The app's content provider for its own files: a file path becomes a content URI that other
    /// apps (mail, share, viewer) are given instead of the path.
    /// </summary>
    public class InternalContentProvider
    {
        public static Android.Net.Uri CreateUriForPath(Android.Content.Context context, string path)
        {
            // The authority is the app package; the path is kept, escaped segment by segment.
            var segments = path.TrimStart('/').Split('/');
            for (int i = 0; i < segments.Length; i++)
            {
                segments[i] = Uri.EscapeDataString(segments[i]);
            }
            return Android.Net.Uri.Parse("content://" + context.PackageName + ".internalcontentprovider/" + string.Join("/", segments));
        }
    }
}

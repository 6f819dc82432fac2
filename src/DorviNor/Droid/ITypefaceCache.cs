/*
 * Contract for storing, removing and looking up Android typefaces by a string key.
 */
using Android.Graphics;

namespace DorviNor.Droid
{
    public interface ITypefaceCache
    {
        void StoreTypeface(string key, Typeface typeface);
        void RemoveTypeface(string key);
        Typeface RetrieveTypeface(string key);
    }
}

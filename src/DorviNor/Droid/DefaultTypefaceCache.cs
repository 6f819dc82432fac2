using System.Collections.Generic;
using Android.Graphics;

namespace DorviNor.Droid
{
	/// <summary>
	/// The shared typeface cache used when no other is set: typefaces kept by key until purged.
	/// </summary>
	public class DefaultTypefaceCache : ITypefaceCache
	{
		private Dictionary<string, Typeface> typefaces = new Dictionary<string, Typeface>();

		public void StoreTypeface(string key, Typeface typeface)
		{
			typefaces[key] = typeface;
		}

		public void RemoveTypeface(string key)
		{
			typefaces.Remove(key);
		}

		public Typeface RetrieveTypeface(string key)
		{
			Typeface typeface;
			return typefaces.TryGetValue(key, out typeface) ? typeface : null;
		}

		public void PurgeCache()
		{
			typefaces.Clear();
		}
	}
}

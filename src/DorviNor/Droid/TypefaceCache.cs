/*
 * Keeps one shared typeface cache and creates a default one on first read. Assigning a new cache
 * first purges the current one, but only if it is exactly the default type.
 */
namespace DorviNor.Droid
{
	public static class TypefaceCache
	{
		private static ITypefaceCache sharedCache;

		public static ITypefaceCache SharedCache
		{
			get
			{
				if (sharedCache == null)
					sharedCache = new DefaultTypefaceCache();
				return sharedCache;
			}
			set
			{
				if (sharedCache != null && sharedCache.GetType() == typeof(DefaultTypefaceCache))
					((DefaultTypefaceCache)sharedCache).PurgeCache();
				sharedCache = value;
			}
		}
	}
}

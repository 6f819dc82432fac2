using TaltaDex.Helpers;

namespace TaltaDex
{
	/// <summary>
	/// Base of the app singleton: keeps the settings and opens the app database (cmsDbName under
	/// DocumentsPath), kept in DBManagerSingleton under that name. Subclasses set instance.
	/// </summary>
	public class SKAppSingletonBase
	{
		protected static volatile SKAppSingletonBase instance = null;

		public static SKAppSingletonBase Instance { get { return instance; } }

		protected SKLog log;

		public SKAppSettings settings { get; protected set; }

		public SKAppSingletonBase(SKAppSettings settings)
		{
			log = new SKLog(this);
			this.settings = settings;
			if (!string.IsNullOrEmpty(settings.cmsDbName)) {
				string dbPath = SKFSUtils.AppendPathComponent(SKCostants.DocumentsPath, settings.cmsDbName);
				DBManagerSingleton.Instance.setDbManager(settings.cmsDbName, newDbManager(dbPath, settings.dbFailsIfNotExists));
			}
		}

		protected virtual SKDBManagerBase newDbManager(string fullPath, bool failsIfNotExists = false)
		{
			return new SKDBManagerBase(fullPath, failsIfNotExists);
		}
	}
}

/*
 * Start settings and a default user record. SKAppPlatform has Undefined at 0, so an uninitialised
 * platform value reads Undefined.
 */
namespace TaltaDex
{
	public enum SKAppPlatform
	{
		Undefined = 0,
		Android = 1,
	}

	/// <summary>
	/// Start settings of the app singleton: the platform, the app database and the default user.
	/// </summary>
	public class SKAppSettings
	{
		public SKAppPlatform platform { get; protected set; }
		public string cmsDbName { get; set; }
		public bool dbFailsIfNotExists { get; set; }
		public SKUser defaultUser { get; set; }

		public SKAppSettings(SKAppPlatform platform)
		{
			this.platform = platform;
		}

		/// <summary>
		/// Returns the enum member's name, e.g. "Android" for value 1. A value with no member gives
		/// its number as text.
		/// </summary>
		public string PlatformName()
		{
			return platform.ToString();
		}
	}

	public class SKUser
	{
		public string id { get; set; }
		public string username { get; set; }
		public string password { get; set; }
		public string name { get; set; }
		public string email { get; set; }
		public string dbName { get; set; }

		/// <summary>
		/// A plain holder: the six arguments are stored in order with no checks.
		/// </summary>
		public SKUser(string id, string username, string password, string name, string email, string dbName)
		{
			this.id = id;
			this.username = username;
			this.password = password;
			this.name = name;
			this.email = email;
			this.dbName = dbName;
		}
	}
}

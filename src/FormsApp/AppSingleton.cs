/*
 * Application-wide singleton that holds the API client, the user session and data fetched from the
 * server. Construction reads the stored credentials and token, and when a username is found it
 * starts a login in the background. Login stores the token and credentials and then refreshes the
 * bookmarked items held in MyBestDatas. Responses can be written to and read from JSON files in a
 * cache folder, named by an MD5 hash of the type names, language and parameters. UpdateMybest
 * falls back to that cache when the server call fails. Instance creates a default singleton on
 * first access if none has been set.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Rest;
using Microsoft.Rest.Serialization;
using Newtonsoft.Json;
using TaltaDex;
using TaltaDex.Helpers;
using DorviNor;
using Xamarin.Forms;
using FormsApp.Core;
using com.braratro.lorvelor;
using com.braratro.lorvelor.Models;
using FormsApp.ViewModels;
using System.ComponentModel;

namespace FormsApp
{
	public class AppSingleton : GarveVelSingleton
	{
		#region App SKConst's
		public static int DeviceWidth { get { return SKCostants.DeviceWidth; } }

		public static bool IsLocationEnabled { get; set; }

		public string lc { get; set; }

        public string deviceOS { get; }

		public AppRoadmapViewModel.RoadmapSearchBy CurrentSearchBy { get; set; }
		#endregion

		#region Api Connection
		public LorvelordelloSpirito apiClient { get; set; } = new LorvelordelloSpirito();

        /// <summary>
        /// The getter and setter go through the SKProperties key AppUsername, while Login and
        /// Logout also write the separate Username key. The password property below pairs
        /// AppPassword with Password in the same way.
        /// </summary>
        public string username { get { return SKProperties.GetValue("AppUsername"); } set { SKProperties.SetValue("AppUsername", value, null, false); }}

        public string password { get { return SKProperties.GetValue("AppPassword"); } set { SKProperties.SetValue("AppPassword", value, null, false); } }

		public string deviceId { get; } = SKCostants.GUID;

		public string TokenString { get; set; }

		public User LorvelorUser { get; set; }
		#endregion

		#region Singleton
		public AppSingleton(SKAppSettings settings, NavigationPage mainNavigationPage) : base(settings, mainNavigationPage)
        {
            // deviceOS has no setter, so the constructor is the only place it can be filled.
            deviceOS = settings.PlatformName();
			lc = SKLocalization.Instance.currentLanguageCode;

			// Overwrites AppUsername and AppPassword with the values Login last saved under
			// Username and Password, so both key pairs hold the same credentials.
			username = SKProperties.GetValue("Username");
			password = SKProperties.GetValue("Password");
			TokenString = SKProperties.GetValue("TokenString");
			if (!string.IsNullOrEmpty(username))
			{
				try
				{
					// Login is not awaited. A fault inside it is logged by this continuation, and
					// the catch below only sees exceptions thrown before Login's first await.
					Login(username, password).ContinueWith(t => SKLog.log(t.Exception), TaskContinuationOptions.OnlyOnFaulted);
				}
				catch (Exception exc)
				{
					SKLog.log(exc);
				}
			}
		}
		public static AppSingleton initSharedInstance(NavigationPage mainNavigationPage)
		{
			Instance = new AppSingleton(BaseAppSettings(), mainNavigationPage);
			return Instance;
		}
		/// <summary>
		/// Every parameter has a default, which lets the Instance getter call this overload with no
		/// arguments. A null page is replaced with a new SKNavigationPageBase.
		/// </summary>
		public static AppSingleton initSharedInstance(SKAppPlatform AppPlatform = SKAppPlatform.Undefined, NavigationPage mainNavigationPage = null)
		{
			if (mainNavigationPage == null)
			{
				mainNavigationPage = new SKNavigationPageBase();
			}

			Instance = new AppSingleton(BaseAppSettings(AppPlatform), mainNavigationPage);
			return Instance;
		}

		public static SKAppSettings BaseAppSettings(SKAppPlatform AppPlatform = SKAppPlatform.Undefined)
		{
			SKAppSettings settings = new SKAppSettings(AppPlatform);
			settings.cmsDbName = "app.sqlite";
			// The database file app.sqlite is created when it is missing, and the default user is
			// an anonymous SKUser tied to that file.
			settings.dbFailsIfNotExists = false; //creo se non esiste
			settings.defaultUser = new SKUser("", "Anonymous", "", "", "", settings.cmsDbName);
			return settings;
		}
		#endregion

		#region Login & Registration
        public async Task<bool> Login(string username, string password)
		{
            // The credentials are stored before the server call, so a failed login still leaves
            // them in AppUsername and AppPassword.
            this.username = username;
            this.password = password;
            var result = await new Users(apiClient).LoginAsync(lc, username, password, deviceId, deviceOS);
			// A non-empty error message means failure. The token and the Username/Password keys
			// are then left unchanged.
			if (!string.IsNullOrEmpty(result.ErrorMessage))
			{
				return false;
			}
			LorvelorUser = result.ResponseData;
			TokenString = result.ResponseData.TokenString;

			SKProperties.SetValue("TokenString", TokenString, null, true); //keep in memory
            SKProperties.SetValue("Username", this.username, null, true); //keep in memory
            SKProperties.SetValue("Password", this.password, null, true); //keep in memory

			// UpdateMybest is not awaited, so Login can return before MyBestDatas is filled.
			UpdateMybest();

			// Returns true only when the server handed back a non-empty token.
			return IsSessionValid();
		}
		/// <summary>
		/// Clears the session in memory and in every stored key, and drops the bookmark data. As a
		/// result, IsSessionValid and IsMyBest return false afterwards.
		/// </summary>
		public async void Logout()
        {
            username = "";
			password = "";
			LorvelorUser = null;
			TokenString = null;

            SKProperties.SetValue("TokenString", "", null, true); //keep in memory
            SKProperties.SetValue("Username", "", null, true); //keep in memory
            SKProperties.SetValue("Password", "", null, true); //keep in memory

            MyBestDatas = null;
		}
		public async Task<bool> Registration(User user)
		{
			username = user.Email;
			password = user.Password;

			var result = await new Users(apiClient).SaveAsync(lc, user);
			// A null ErrorCode or one of zero or less counts as success. Only a positive code
			// throws.
			if (result.ErrorCode != null)
				if (result.ErrorCode > 0)
					throw new Exception(result.ErrorMessage);

			if (result.ResponseData == null)
			{
				throw new Exception("Empty response from web service.");
			}
			TokenString = result.ResponseData.TokenString;
			// Logs in with the same email and password, so Registration returns Login's result and
			// overwrites the token set just above.
			return await Login(user.Email, user.Password);
		}
		public bool IsSessionValid()
		{
			return !string.IsNullOrEmpty(TokenString);
		}
        /// <summary>
        /// Calls the server only when no token is held. If the response has no data, the token
        /// stays null, and that null is what gets returned.
        /// </summary>
        public async Task<string> ValidLogin()
        {
            if(string.IsNullOrEmpty(TokenString))
            {
                var result = await new Users(apiClient).LoginAsync(lc, username, password, deviceId, deviceOS);
                TokenString = result.ResponseData?.TokenString;
            }
            return TokenString;
        }
		#endregion

		#region GarveVelSingleton overrides Database management
		/// <summary>
		/// Hides the base Instance. The getter builds a default singleton on first use, and the
		/// cast throws if the base holds a singleton of another type.
		/// </summary>
		public new static AppSingleton Instance
		{
			get
			{
				if (SKAppSingletonBase.instance == null)
				{
					initSharedInstance();
				}

				return (AppSingleton)SKAppSingletonBase.instance;
			}
			set
			{
				SKAppSingletonBase.instance = value;
			}
		}

		protected override SKDBManagerBase newDbManager(string fullPath, bool failsIfNotExists = false)
		{
			// Every database is opened through AppDbManager, and the failsIfNotExists argument is
			// not passed on.
			return new AppDbManager(fullPath);
		}

		#endregion

		#region SaveToCache/LoadFromCache Manager
		/// <summary>
		/// Creates the services folder under the cache path if needed, then hashes the joined key.
		/// For example, MyBestResponse with MyBestOperations and no parameter hashes
		/// "MyBestResponse_MyBestOperations_" followed by the language and a trailing underscore.
		/// </summary>
		protected string GetFullPathForCachedResponse(Type responseType, Type operationType, string lang, object param)
		{
			var folderPath = SKFSUtils.AppendPathComponent(SKCostants.CachePath, "services/");
			SKFSUtils.CreateFoldersAtPath(folderPath, false);
			string paramEncoded = (param != null ? SafeJsonConvert.SerializeObject(param, new JsonSerializerSettings()) : "");
			return SKFSUtils.AppendPathComponent(folderPath, SKUtils.md5(responseType.Name + "_" + operationType.Name + "_" + lang + "_" + paramEncoded));
		}
		public void SaveApiResponse(Object response, Type operationType, string lang, object param)
		{
			// The key uses the response's runtime type, so GetCachedApiResponse finds the file
			// only when its T is that same type.
			var path = GetFullPathForCachedResponse(response.GetType(), operationType, lang, param);

			try
			{
				using (StreamWriter file = File.CreateText(path))
				{
					JsonSerializer serializer = new JsonSerializer();
					serializer.Serialize(file, response);
				}
			}
			catch (Exception exc)
			{
				// Write errors are logged and not thrown, so a failed save leaves the previous
				// cache file or none.
				log.ilog(exc);
			}
		}
		public void SaveApiResponse<T>(T response, Type operationType, string lang)
		{
			SaveApiResponse(response, operationType, lang, null);
		}
		/// <summary>
		/// Returns default(T) when the file is missing or cannot be read, because errors are only
		/// logged.
		/// </summary>
		public T GetCachedApiResponse<T>(Type operationType, string lang, object param = null)
		{
			var path = GetFullPathForCachedResponse(typeof(T), operationType, lang, param);

			T returnObj = default(T);

			try
			{
				using (StreamReader file = File.OpenText(path))
				{
					JsonSerializer serializer = new JsonSerializer();
					returnObj = (T)serializer.Deserialize(file, typeof(T));
				}
			}
			catch (Exception exc)
			{
				log.ilog(exc);
			}

			return returnObj;
		}
    #endregion

    #region Categories (cached from init)
		public IList<Category> Categories { get; set; }

		// HOME
		public Category CategoryHome { get; set; }

		// PROVINCES
		public Category CategoryRegion { get; set; }

		// BOOKMARK
		public Category CategoryMyBest { get; set; }
		#endregion

		#region MyBest Pois
		/// <summary>
		/// Ottiene l'id dal POI/ROADMAP
		/// </summary>
		/// <returns>The identifier value.</returns>
		/// <param name="src">Source.</param>
		public static int GetIdValue(object src)
		{
			// Reads a property named ID by reflection. This throws if the object has no such
			// property or if its value is not an int.
			return (src.GetType().GetProperty("ID").GetValue(src, null) as int?).Value;
		}
		/// <summary>
		/// Returns false when the server reports an error or the call throws. On success it awaits
		/// the bookmark refresh before returning true, so IsMyBest is current once the task
		/// completes.
		/// </summary>
		public async Task<bool> AddMyBest(object o)
		{
			int id = GetIdValue(o);
			try
			{
				var resultAdd = await new MyBestOperations(apiClient).AddAsync(id, TokenString);
				if (!string.IsNullOrEmpty(resultAdd.ErrorMessage))
				{
					return false;
				}
			}
			catch (Exception error)
			{
				log.ilog(error);
				return false;
			}

			await UpdateMybest();
			return true;
		}
		public async Task<bool> RemoveMyBest(object o)
		{
			int id = GetIdValue(o);
			try
			{
				var resultRemove = await new MyBestOperations(apiClient).RemoveAsync(id, TokenString);
				if (!string.IsNullOrEmpty(resultRemove.ErrorMessage))
				{
					return false;
				}
			}
			catch (Exception error)
			{
				log.ilog(error);
				return false;
			}

			await UpdateMybest();
			return true;
		}
		/// <summary>
		/// An id found in any of the four lists counts, whether it is a route on foot, a route by
		/// bike, a POI or a news item. The method returns false while no bookmarks have been
		/// loaded.
		/// </summary>
		public bool IsMyBest(object o)
		{
			if (this.MyBestDatas != null)
			{
				var id = GetIdValue(o);
				if (this.MyBestDatas.RoadmapByFoot.Any(item => item.ID == id))
				{
					return true;
				}
				if (this.MyBestDatas.RoadmapByBike.Any(item => item.ID == id))
				{
					return true;
				}
				if (this.MyBestDatas.POI.Any(item => item.ID == id))
				{
					return true;
				}
				if (this.MyBestDatas.News.Any(item => item.ID == id))
				{
					return true;
				}
			}
			return false;
		}
		public MyBest MyBestDatas { get; set; }
		/// <summary>
		/// Fetches the bookmarks and caches the response. On any failure it loads the cached copy,
		/// and if there is none it builds a response holding the error message.
		/// </summary>
		protected async Task UpdateMybest()
		{
			MyBestResponse resultMyBest = null;
			try
			{
                resultMyBest = await new MyBestOperations(apiClient).GetAsync(lc, TokenString);
				if (!string.IsNullOrEmpty(resultMyBest.ErrorMessage))
				{
					throw new Exception(resultMyBest.ErrorMessage);
				}
				AppSingleton.Instance.SaveApiResponse(resultMyBest, typeof(MyBestOperations), AppSingleton.Instance.lc, null);
			}
			catch (Exception error)
			{
                log.ilog(error);
				resultMyBest = AppSingleton.Instance.GetCachedApiResponse<MyBestResponse>(typeof(MyBestOperations), AppSingleton.Instance.lc, null);
				if (resultMyBest == null)
				{
					resultMyBest = new MyBestResponse { ErrorMessage = error.Message };
				}
			}
			// MyBestDatas is replaced only when the chosen response has no error message. A
			// failure with no cache therefore keeps the previous data.
			if (string.IsNullOrEmpty(resultMyBest.ErrorMessage))
			{
				this.MyBestDatas = resultMyBest.ResponseData;
			}
		}
		#endregion
		    }
}

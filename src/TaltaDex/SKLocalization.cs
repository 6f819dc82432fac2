/*
 * Loads a JSON table of translated strings for one locale at a time and answers lookups by dotted
 * key. A process-wide instance is either created lazily through Instance or built explicitly
 * through initSharedInstance. Construction settles a default locale, registers each supported
 * locale with its native display name, then tries the application-preferred locale and falls back
 * to the default. setLocale first looks for an exact match, then for a match on the two-letter
 * prefix, opens the matching resource (embedded or from the file system), swaps in the shared
 * table and can persist the choice under "AppLanguage".
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Json;
using TaltaDex.Helpers;

namespace TaltaDex
{
	public class SKLocalization
	{
		protected static volatile SKLocalization instance = null;

		protected SKLog log;

		protected bool _persistentChanges = true;
		/// <summary>
		/// Maps a native display name to its locale code; if two locales share a display name, the
		/// later one overwrites the earlier.
		/// </summary>
		protected Dictionary<string, string> _lang_locs = new Dictionary<string, string>();

		protected bool _useEmbeddedResources;

		/// <summary>
		/// Static, so every instance shares one table, and the last successful setLocale from any
		/// instance wins.
		/// </summary>
		protected static JsonValue localizedValues;

		public string defaultLocale { get; protected set; }
		public string currentLocale { get; protected set; }
		/// <summary>
		/// For example "en-US" gives "en"; a locale shorter than two characters gives "".
		/// </summary>
		public string currentLanguageCode { get { return (currentLocale != null && currentLocale.Length >= 2) ? currentLocale.Substring (0, 2).ToLower() : ""; } }
		public string currentLanguage { get; protected set; }

		/// <summary>
		/// Kept parallel to availableLocalizations: setLocale finds a position in that list and
		/// reads the display name at the same position here.
		/// </summary>
		public List<string> availableLanguages { get; protected set; } = new List<string>();
		public List<string> availableLocalizations { get; protected set; } = new List<string>();

		/// <summary>
		/// {0} receives the locale with '-' replaced by '_', so "en-US" becomes "Lang/en_US.json".
		/// </summary>
		protected string langResourcePathFormat = "Lang/{0}.json";

		public static bool HasInstance { get { return (instance != null); } }
		public static SKLocalization Instance { 
			get {
				if (instance == null) {
					// Lazy creation uses the constructor with no locale list, so this instance
					// loads no table unless a subclass overrides the parameterless
					// SKLocalizationInit.
					SKLocalization.initSharedInstance();
				}
				return instance;
			} 
			set {
				instance = value;
			}
		}

		protected static bool usesSkLocalization = true;

		public static SKLocalization initSharedInstance(
		  string defaultLocale = null,
		  bool persistentChanges = true,

		  bool useEmbeddedResources = false) {

			SKLocalization.Instance = new SKLocalization(defaultLocale, persistentChanges, useEmbeddedResources);
			return SKLocalization.Instance;
		}

		public static SKLocalization initSharedInstance(
		  string langResourcePathFormat,
		  string[] availableLocales,
		  string defaultLocale = null,
		  bool persistentChanges = true,

		  bool useEmbeddedResources = false) {

			SKLocalization.Instance = new SKLocalization(langResourcePathFormat, availableLocales, defaultLocale, persistentChanges, useEmbeddedResources);
			return SKLocalization.Instance;
		}

		public SKLocalization (string defaultLocale = null, bool persistentChanges = true, bool useEmbeddedResources = false) {
			SharedInit(defaultLocale, persistentChanges, useEmbeddedResources: useEmbeddedResources);
			SKLocalizationInit();
		}

		public SKLocalization (string langResourcePathFormat, string[] availableLocales, string defaultLocale = null, bool persistentChanges = true, bool useEmbeddedResources = false) {
			SharedInit(defaultLocale, persistentChanges, langResourcePathFormat, availableLocales, useEmbeddedResources);
			SKLocalizationInit(langResourcePathFormat, availableLocales);
		}

		protected void SharedInit(string defaultLocale = null, bool persistentChanges = true, string langResourcePathFormat = null, string[] availableLocales = null, bool useEmbeddedResources = false) {
			log = new SKLog(this);

			_persistentChanges = persistentChanges;
			_useEmbeddedResources = useEmbeddedResources;

			// The default is resolved in order: the value passed in, then the platform language,
			// then a fixed fallback.
			if (String.IsNullOrWhiteSpace(defaultLocale)) {
				defaultLocale = getPlatformPreferredLocale();
			if (String.IsNullOrWhiteSpace(defaultLocale)){
					defaultLocale = "it-IT";
				}
			}
			this.defaultLocale = defaultLocale;
		}

		protected void SKLocalizationInit(string langResourcePathFormat, string[] availableLocales) {
			if (!String.IsNullOrEmpty(langResourcePathFormat)) {
				this.langResourcePathFormat = langResourcePathFormat;
			}

			if (availableLocales != null) {
				availableLocalizations.AddRange(availableLocales);

				foreach (var locale in availableLocales) {
					var lang = localizedNameForLocale(locale);

					availableLanguages.Add(lang);

					_lang_locs[lang] = locale;
				}
			}
			// The application preference is tried first; the default is used only if that
			// preference cannot be matched or loaded.
			if (!setLocale(getApplicationPreferredLocale())) {
			  setLocale(defaultLocale);
			}
		}

		protected virtual void SKLocalizationInit() {
			
		}

		public virtual string getPlatformPreferredLocale() {
		  return Android.App.Application.Context.Resources.Configuration.Locale.Language;
		}

		/// <summary>
		/// Resolution order is the persisted "AppLanguage" value (only when persistence is on),
		/// then the current culture name, then defaultLocale.
		/// </summary>
		public virtual string getApplicationPreferredLocale() {
			var cultureName = defaultLocale;

			if (_persistentChanges) {
				string loc = SKProperties.GetValue ("AppLanguage");
			    if (loc != null) {
			      return loc;
			    }
			}
	    
			cultureName = System.Globalization.CultureInfo.CurrentCulture.Name;

			if (!String.IsNullOrEmpty(cultureName)) {
				return cultureName;
			}
	    
			return defaultLocale;
		}

		public virtual bool setLocale(string locale) {
			if (String.IsNullOrWhiteSpace(locale)) {
				return false;
			}

			// This check is ordinal and case-sensitive, and a match returns true without reloading
			// the table.
			if (locale.Equals(currentLocale)) {
				log.idebug ($"Locale {locale} is yet setted, ignoring request");
			  	return true;
			}

			int index = 0;

			bool found = false;

			// index ends at the position of the match, which is later used to read
			// availableLanguages.
			foreach (var l in availableLocalizations) {
				if (string.Equals (l, locale, StringComparison.OrdinalIgnoreCase)) {
				  found = true;
				  break;
				}
				index += 1;
			}

			// if fail test for any language support matching the selected language fallback
			if (!found) {
				string lang_code = locale;
				// For example "fr-CA" reduces to "fr" and takes the first registered locale
				// starting with "fr", such as "fr-FR".
				if (locale.Length > 2) {
					lang_code = locale.Substring (0, 2);
				}

				index = 0;
				foreach (var l in availableLocalizations) {
					if (l.Length >= 2 && string.Equals (l.Substring (0, 2), lang_code, StringComparison.OrdinalIgnoreCase)) {
						log.idebug($"Locale {locale} was not supported, switching to {l}");
					    locale = l;
					    found = true;
					    break;
					}
					index += 1;
				}

				if (!found) {
				    log.idebug($"Locale {locale} not supported");

					// When no table is loaded yet, the default is tried once; the recursion stops
					// because the nested call's locale equals defaultLocale.
					if (currentLocale == null && defaultLocale != null && (!defaultLocale.Equals(locale))) {
						setLocale(defaultLocale);
					}
				    return false;
				}
			}

			try {
				string path = "";
				StreamReader stream = null;

				try 
				{
					path = string.Format (langResourcePathFormat, locale.Replace("-", "_"));


					if (_useEmbeddedResources) {
						 stream = new StreamReader(
						 SKEmbeddedResourcesManager.GetEmbeddedResourceStream (assembly: null, resourcePath: path.Replace ("/", ".")));
					} else {
						stream = SKFSUtils.OpenStreamFromResource(path);
					}
				} catch (Exception e) {
				    // An exception rethrown here is caught by the outer handler below, so the
				    // method logs it and returns false.
				    if (locale.Length == 2) {
				      // 2 letters, is the lang code, let it fail
				      throw e;
				    }

					// Retries with the language-only file, for example "Lang/en.json";
					// currentLocale is still set to the full matched locale.
					string lang_code = locale.Substring(0, 2);
				    log.idebug($"Localization not avalilable for {locale}, trying {lang_code}");

					path = string.Format (langResourcePathFormat, lang_code);

					if (_useEmbeddedResources) {
					  stream = new StreamReader(
					  SKEmbeddedResourcesManager.GetEmbeddedResourceStream (assembly: null, resourcePath: path.Replace ("/", ".")));
					} else {
					  stream = SKFSUtils.OpenStreamFromResource(path);
					}
				}

				var jsonValue = JsonValue.Load(stream);
				stream.Close();

				if (jsonValue != null) {
					localizedValues = jsonValue;
					currentLocale = locale;
					// index comes from whichever matching loop succeeded.
					currentLanguage = availableLanguages[index];
					if (_persistentChanges) {
						SKProperties.SetValue ("AppLanguage", locale);
					}

					log.iinfo ($"Locale changed to {locale}");
					log.idebug ($"Using resource at path {path}");
					return true;
				}
			} catch (Exception e) {
				log.ilog(e);
			}

			return false;
		}

		/// <summary>
		/// Takes a display name as produced by localizedNameForLocale, not a locale code.
		/// </summary>
		public virtual bool setLanguage(string language) {
		  string locale = localeForLanguage(language);
		  return (locale != null && setLocale(locale));
		}

		public virtual string localeForLanguage(string language) {
		  if (language != null && _lang_locs.ContainsKey(language)) {
		    return _lang_locs[language];
		  }
		  return null;
		}

		/// <summary>
		/// A key such as "menu.title" is walked one segment at a time, and segments missing from
		/// the table are skipped rather than ending the walk. A non-string final node counts as not
		/// found. The result is then defaultValue if one is given, else the key itself. With no
		/// table loaded, the key is returned even when defaultValue is set.
		/// </summary>
		public virtual string localizedString(string key, string defaultValue = null, string table = null)  {
		  if (localizedValues != null) {
			try {
		    	string[] keyParts = key.Split('.');

			    JsonValue node = localizedValues;
		      
		    	foreach (string keyPart in keyParts){
		      	  if (node.ContainsKey(keyPart)){
		        	node = node[keyPart];
		      	  }
		    	}
		    
		    	if (node.JsonType == JsonType.String) {
					return (string) node;
		    	} else
		      	log.iwarning("[SKLocalization] Key not found: " + key);
			} catch (Exception){
				log.iwarning("[SKLocalization] Key not found: " + key);
			}
		    
		    if (defaultValue != null) {
		      return defaultValue;
		    }
		  }
		  return key;
		}

		/// <summary>
		/// Returns CultureInfo.NativeName; if the name is not a valid culture, CultureInfo throws,
		/// the exception is logged, and the raw locale string is returned.
		/// </summary>
		public virtual string localizedNameForLocale(string locale) {
			try {
				CultureInfo culture = new CultureInfo (locale);
		        return culture != null ? culture.NativeName : locale;
			} catch (Exception exc) {
				log.ilog (exc);
			}
			return locale;
		}
	}
}

/*
 * Android implementation of the localization layer. It finds the locales shipped in the app's
 * assets, builds parallel lists of locale codes and display names, and switches the app's resource
 * configuration to the chosen locale, saving that choice in shared preferences when persistence is
 * on. Initialisation ends by applying the preferred locale, which is read from those same
 * preferences first. String lookups go through Android string resources by name.
 */
using System;

using TaltaDex;

using Application = Android.App.Application;
using Android.Content;

namespace SymeNia
{
  public class SKDroidLocalization : SKLocalization
  {
    public SKDroidLocalization() : base(null, true, false)
    {
    }

    public SKDroidLocalization(string defaultLocale = null, bool persistentChanges = true) : base(defaultLocale, persistentChanges, false)
    {
    }

    public static SKLocalization initSharedInstance(string defaultLocale = null, bool persistentChanges = true)
    {
      Instance = new SKDroidLocalization(defaultLocale, persistentChanges);
      return Instance;
    }

    //MARK: Platform dependend code

    public static string GetPlatformPreferredLocale()
    {
      return Application.Context.Resources.Configuration.Locale.Language;
    }

    public override string getApplicationPreferredLocale()
    {
      // Preference order is the saved "AppLanguage" value, then the current resource
      // configuration's language, then the platform preference, and finally defaultLocale.
      var prefs = Application.Context.GetSharedPreferences("AppPreferences", FileCreationMode.Private);
      var locale = prefs.GetString("AppLanguage", null);
      if (locale != null)
        return locale;

      var javaLocale = Application.Context.Resources.Configuration.Locale;
      if (javaLocale != null)
        return javaLocale.Language;

      locale = getPlatformPreferredLocale();
      if (locale != null)
        return locale;

      return defaultLocale;
    }

    protected bool isValid(Java.Util.Locale locale)
    {
      try
      {
        // Reading ISO3Language can throw when the locale has no three-letter code; that case is
        // caught and treated as invalid.
        return locale != null && !String.IsNullOrEmpty(locale.ISO3Language);
      }
      catch (Exception) { }
      return false;
    }

    protected override void SKLocalizationInit()
    {
      foreach (var isocode in Application.Context.Assets.GetLocales())
      {
        var locale = new Java.Util.Locale(isocode);

        if (!isValid(locale))
          continue;

        String countryName = null;
        if (locale.Country != null)
        {
          countryName = locale.GetDisplayCountry(locale);
        }

        String displayLanguage = locale.GetDisplayLanguage(locale);
        if (displayLanguage == null)
        {
          displayLanguage = (String.IsNullOrEmpty(countryName) ? isocode : countryName);
        }
        else if (!String.IsNullOrEmpty(countryName))
        {
          // For example, a locale whose language displays as "English" and whose country displays
          // as "United States" is listed as "English(United States)".
          displayLanguage = String.Format("{0}({1})", displayLanguage, countryName);
        }

        if (isocode.Equals(defaultLocale))
        {
          // Inserting the default at index 0 in both lists keeps them parallel. setLocale relies
          // on this when it reads availableLanguages with the index it found in
          // availableLocalizations.
          availableLocalizations.Insert(0, isocode);
          availableLanguages.Insert(0, displayLanguage);
        }
        else
        {
          availableLocalizations.Add(isocode);
          availableLanguages.Add(displayLanguage);
        }

        // Maps the display name back to its code; if a display name repeats, the last code seen
        // wins.
        _lang_locs[displayLanguage] = isocode;
      }

      setLocale(getApplicationPreferredLocale());
    }

    public override bool setLocale(string locale)
    {
      if (String.IsNullOrWhiteSpace(locale))
        return false;

      // This comparison is case-sensitive, unlike the case-insensitive search below.
      if (locale.Equals(currentLocale))
      {
        log.idebug(String.Format("Locale {0} is yet setted, ignoring request", locale));
        return true;
      }

      int index = 0;
      bool result = false;

      foreach (var supportedLocale in availableLocalizations)
      {
        if (String.Equals(supportedLocale, locale, StringComparison.InvariantCultureIgnoreCase))
        {
          result = true;
          break;
        }
        index++;
      }

      if (!result)
      {
        String lang = locale;

        //Searching in other variatons
        if (locale.Length > 2)
        {
          // Falls back to the first two characters: a request for "pt_BR" with no exact entry
          // matches the first supported code starting with "pt", and that code replaces the
          // request.
          lang = locale.Substring(0, 2);
        }

        index = 0;
        foreach (var supportedLocale in availableLocalizations)
        {
          if (supportedLocale.Length >= 2 && String.Equals(supportedLocale.Substring(0, 2), lang, StringComparison.InvariantCultureIgnoreCase))
          {
            log.idebug(String.Format("Locale {0} was not supported, switching to {1}", locale, supportedLocale));
            locale = supportedLocale;
            result = true;
            break;
          }
          index++;
        }

        if (!result)
        {
          log.idebug(String.Format("Locale {0} not supported", locale));
          // A miss falls back to defaultLocale only when no locale has been applied yet, and the
          // call still reports false.
          if ((currentLocale == null && defaultLocale != null && !defaultLocale.Equals(locale)))
          {
            setLocale(defaultLocale);
          }
          return false;
        }
      }

      //SET THE LOCALE
      var metrics = Application.Context.Resources.DisplayMetrics;
      var cfg = Application.Context.Resources.Configuration;
      cfg.Locale = new Java.Util.Locale(locale);

      // Changes the locale of the application resources, so later resource lookups use it.
      Application.Context.Resources.UpdateConfiguration(cfg, metrics);

      currentLocale = locale;
      currentLanguage = availableLanguages[index];

      log.iinfo(String.Format("Locale changed to {0}", locale));

      if (_persistentChanges)
      {
        var prefs = Application.Context.GetSharedPreferences("AppPreferences", FileCreationMode.Private);
        var editor = prefs.Edit();
        editor.PutString("AppLanguage", locale);
        // Commit writes synchronously, so the choice is stored before the method returns.
        editor.Commit();
      }
      return true;
    }

    public override string localizedString(string key, string defaultValue = null, string table = null)
    {
      try {
        // Looks up a string resource named after the key. An id of 0 means there is no such
        // resource, and the method then returns defaultValue, or the key itself. The table
        // argument is not used.
        int resId = Application.Context.Resources.GetIdentifier(key, "string", Application.Context.PackageName);

        if (resId > 0) {
          return Application.Context.Resources.GetString(resId);
        } }
        catch (Exception e) {
          SKLog.error("[SKDroidLocalization] Unable to get translation for:" + key);
          SKLog.log(e);
        }

      if (defaultValue != null)
        return defaultValue;

      return key;
    }

    public override string localizedNameForLocale(string locale) {
      var androLocale = new Java.Util.Locale(locale);
      if(androLocale == null)
      {
        androLocale = Java.Util.Locale.Default;
      }
      // DisplayName is rendered in the language of the device's default locale, not in the locale
      // itself.
      return androLocale.DisplayName;
    }
  }
}

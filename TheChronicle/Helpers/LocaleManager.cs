/*
 * Keeps the app's chosen interface language and applies it to Android contexts and to the .NET
 * culture. The choice is a language code stored in a private preferences file. When none is
 * stored, the device's configured language decides among Russian, Ukrainian, German and English.
 * SetNewLocale saves a code and then applies it, while SetLocale re-applies whatever is stored;
 * both return a context whose resources use that language. GetCurrentLocale is built from the
 * stored code, not from any context.
 */
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Java.Util;
using Application = Android.App.Application;

namespace TheChronicle.Helpers
{
    /// <summary>
    /// Wraps a language code. Any string converts to it implicitly, so callers can pass the
    /// constants or a raw code to SetNewLocale.
    /// </summary>
    public sealed class SupportedLocale
    {
        public const string ENGLISH = "en";
        public const string GERMAN = "de";
        public const string RUSSIAN = "ru";
        public const string UKRAINIAN = "uk";

        private readonly string languageName;

        private SupportedLocale(string languageName)
        {
            this.languageName = languageName;
        }

        public override string ToString()
        {
            return languageName;
        }

        public static implicit operator SupportedLocale(string str)
        {
            return new SupportedLocale(str);
        }

        /// <summary>
        /// Compares the wrapped code with a string by value. The reference check only succeeds when
        /// both sides are null, which counts as equal; a single null side gives false.
        /// </summary>
        public static bool operator ==(SupportedLocale obj1, string obj2)
        {
            if (ReferenceEquals(obj1, obj2)) return true;
            if (ReferenceEquals(obj1, null)) return false;
            if (ReferenceEquals(obj2, null)) return false;
            return obj1.languageName == obj2;
        }

        public static bool operator !=(SupportedLocale obj1, string obj2)
        {
            return !(obj1 == obj2);
        }
    }

    public class LocaleManager
    {
        private static readonly string KEY_SELECTED_LANGUAGE = "SELECTED_LANGUAGE";

        private static ISharedPreferences AppPreferences
        {
            get { return Application.Context.GetSharedPreferences("AppPreferences_Localize", FileCreationMode.Private); }
        }

        public static Context SetLocale(Context mContext)
        {
            return UpdateResources(mContext, GetLanguagePref(mContext));
        }

        public static Context SetNewLocale(Context context, SupportedLocale language)
        {
            SetLanguagePref(context, language.ToString());
            return UpdateResources(context, language.ToString());
        }

        public static string GetLanguagePref(Context context)
        {
            // Falls back to the device-derived default when no language has been saved yet,
            // without storing that default. Storage always goes through the application context,
            // whatever context is passed in.
            return AppPreferences.GetString(KEY_SELECTED_LANGUAGE, GetDefaultLanguageKey);
        }

        public static Locale GetCurrentLocale
        {
            get
            {
                var langPrefixCurrent = GetLanguagePref(Application.Context);
                return new Locale(langPrefixCurrent);
            }
        }

        private static string GetDefaultLanguageKey
        {
            get
            {
                // Only the language part is checked, so a device set to de-AT yields "de", and any
                // unlisted language yields "en".
                var locale = GetConfigLocale;
                if (locale.Language.StartsWith("ru")) return SupportedLocale.RUSSIAN;
                if (locale.Language.StartsWith("uk")) return SupportedLocale.UKRAINIAN;
                if (locale.Language.StartsWith("de")) return SupportedLocale.GERMAN;
                return SupportedLocale.ENGLISH;
            }
        }

        private static Locale GetConfigLocale
        {
            get
            {
                var configuration = Application.Context.Resources.Configuration;
                // Before Android N a configuration holds a single locale; from N on, the first
                // entry of the locale list is the primary one.
                if (Build.VERSION.SdkInt < BuildVersionCodes.N) return configuration.Locale;
                else return configuration.Locales.Get(0);
            }
        }

        private static void SetLanguagePref(Context context, string language)
        {
            var editor = AppPreferences.Edit();
            editor.PutString(KEY_SELECTED_LANGUAGE, language);
            // Apply updates the in-memory preferences at once and writes to disk in the
            // background, so an immediate GetLanguagePref already sees the new value.
            editor.Apply();
        }

        private static Context UpdateResources(Context context, string language)
        {
            Locale locale = new Locale(language);
            Locale.Default = locale;

            Android.Content.Res.Resources resources = context.Resources;
            // A copy is edited. From JellyBean MR1 on, the passed context keeps its configuration
            // and a new context is returned. Below that, the shared resources are updated in place
            // and the same context is returned.
            Configuration configuration = new Configuration(resources.Configuration);
            if (Build.VERSION.SdkInt >= BuildVersionCodes.N)
            {
                configuration.SetLocale(locale);

                context = context.CreateConfigurationContext(configuration);
            }
            else if (Build.VERSION.SdkInt >= BuildVersionCodes.JellyBeanMr1)
            {
                configuration.SetLocale(locale);

                context = context.CreateConfigurationContext(configuration);
                configuration.SetLayoutDirection(locale);
            }
            else
            {
                configuration.Locale = locale;
                resources.UpdateConfiguration(configuration, resources.DisplayMetrics);
            }

            // The default .NET culture for threads follows the same language. It becomes null when
            // .NET does not know the mapped name.
            System.Globalization.CultureInfo.DefaultThreadCurrentCulture = GetCurrentCultureInfo(locale);

            return context;
        }

        private static System.Globalization.CultureInfo GetCurrentCultureInfo(Locale androidLocale)
        {
            string dotnetLanguage = "en";

            dotnetLanguage = AndroidToDotnetLanguage(androidLocale.Language.Replace("_", "-"));

            System.Globalization.CultureInfo ci = null;
            try
            {
                // An unknown name throws CultureNotFoundException, which is caught so the method
                // returns null instead.
                ci = new System.Globalization.CultureInfo(dotnetLanguage);
            }
            catch (System.Globalization.CultureNotFoundException)
            {
            }

            return ci;
        }

        private static string AndroidToDotnetLanguage(string androidLanguage)
        {
            System.Console.WriteLine("Android Language:" + androidLanguage);

            string dotnetLanguage = androidLanguage;

            // Only the listed Android tags are renamed, e.g. "in-ID" becomes "id-ID". Every other
            // value passes through unchanged, and both values are written to the console.
            switch (androidLanguage)
            {
                case "ms-BN":
                case "ms-MY":
                case "ms-SG":
                    dotnetLanguage = "ms";
                    break;

                case "in-ID":
                    dotnetLanguage = "id-ID";
                    break;

                case "gsw-CH":
                    dotnetLanguage = "de-CH";
                    break;
            }

            System.Console.WriteLine(".NET Language/Locale:" + dotnetLanguage);

            return dotnetLanguage;
        }
    }
}

/*
 * Resolves and stores the app's UI language, limited to de, fr, it and en, with en as the
 * fallback. The first GetCurrentCulture call applies the culture saved under the application
 * property "lang", or else the platform culture from the IGlobalization dependency service. Both
 * SetCurrentCulture overloads write their result into AppTextResources.Culture and back into
 * "lang". After that first call, each change also refreshes the culture cached by
 * TranslateExtension. GetText looks up resource strings under the culture so chosen.
 */
using System;
using Xamarin.Forms;
using System.Reflection;
using System.Resources;
using System.Globalization;
using WelveRel.Resources;
using System.Collections;
using System.Collections.Generic;

namespace WelveRel
{
    /// <summary>
    /// Globalization helper.
    /// </summary>
    public class GlobalizationHelper
    {
        /// <summary>
        /// The resource manager.
        /// </summary>
        protected static ResourceManager resourceMan = null; //do not use direct, use property "ResourceManager" which initializes when null.

        /// <summary>
        /// The default culture.
        /// </summary>
        protected static readonly string DefaultCultureName = "en";

        /// <summary>
        /// The supported cultures.
        /// </summary>
        protected static readonly string[] SupportedCultureNames = {
            "de",
            "fr",
            "it",
            "en",
        };

        /// <summary>
        /// Names to resource key
        /// </summary>
        public static readonly Dictionary<string, string> CultureNameToResourceKey = new Dictionary<string, string>() {
            { "de", "LANGUAGE_0" },
            { "fr", "LANGUAGE_3" },
            { "it", "LANGUAGE_2" },
            { "en", "LANGUAGE_1" }
        };

        /// <summary>
        /// Gets the resource manager.
        /// </summary>
        /// <value>The resource manager.</value>
        protected static ResourceManager ResourceManager
        {
            get
            {
                // Created on first use from the AppTextResources assembly under
                // TranslateExtension.ResourceId, then reused.
                if (resourceMan == null)
                    resourceMan = new ResourceManager(TranslateExtension.ResourceId,
                        typeof(AppTextResources).GetTypeInfo().Assembly);
                return resourceMan;
            }
        }

        /// <summary>
        /// Stays false until GetCurrentCulture has applied the saved or system culture; while it is
        /// false, SetCurrentCulture skips UpdateTranslations.
        /// </summary>
        protected static bool isInitialized = false;

        /// <summary>
        /// Gets the system culture.
        /// </summary>
        /// <value>The system culture.</value>
        protected static CultureInfo SystemCulture
        {
            get
            {
                // Needs a platform implementation of IGlobalization registered with
                // DependencyService.
                return DependencyService.Get<IGlobalization>().GetCurrentCultureInfo();
            }
        }

        /// <summary>
        /// Gets or sets the resource culture.
        /// </summary>
        /// <value>The resource culture.</value>
        protected static CultureInfo ResourceCulture
        {
            get
            {
                return AppTextResources.Culture;
            }
            set
            {
                AppTextResources.Culture = value;
            }
        }

        /// <summary>
        /// Gets or sets the persistent culture.
        /// </summary>
        /// <value>The persistent culture.</value>
        protected static string PersistentCulture
        {
            get
            {
                IDictionary<string, object> Properties = Xamarin.Forms.Application.Current.Properties;
                // Returns null when nothing has been saved, which makes GetCurrentCulture fall
                // back to the system culture.
                if (Properties.ContainsKey("lang"))
                {
                    return (string)Properties["lang"];
                }

                return null;
            }
            set
            {
                // With no current application, the value is simply not stored.
                if (Xamarin.Forms.Application.Current != null)
                {
                    Xamarin.Forms.Application.Current.Properties["lang"] = value;
                }
            }
        }

        /// <summary>
        /// Gets the current culture.
        /// </summary>
        /// <returns>The current culture.</returns>
        public static CultureInfo GetCurrentCulture()
        {
            if (!isInitialized)
            {                
                string savedCulture = PersistentCulture;
                if (savedCulture == null)
                {
                    SetCurrentCulture(SystemCulture);
                }
                else {
                    SetCurrentCulture(savedCulture);
                }
                // Set only after the culture is applied. Otherwise UpdateTranslations would run
                // and, through TranslateExtension, call back into GetCurrentCulture while the flag
                // is still false, restarting initialization.
                isInitialized = true;
            }
            return ResourceCulture;
        }

        /// <summary>
        /// Gets current language.
        /// </summary>
        /// <returns>The current language.</returns>
        public static string GetCurrentLanguageShort()
        {
            return GetCurrentCulture().TwoLetterISOLanguageName;
        }

        /// <summary>
        /// Sets the current culture.
        /// </summary>
        /// <param name="languageName">Language name.</param>
        public static void SetCurrentCulture(String languageName)
        {
            CultureInfo defaultCulture = null;
            // Accepts a code or the language's own name, in any case and with surrounding spaces.
            // For example, " Deutsch " becomes "deutsch" and selects de; anything unrecognized
            // selects en.
            languageName = languageName.Trim().ToLower();
            switch (languageName)
            {
                case "en":
                case "english":
                    defaultCulture = new CultureInfo("en");
                    break;
                case "de":
                case "deutsch":
                    defaultCulture = new CultureInfo("de");
                    break;
                case "fr":
                case "français":
                    defaultCulture = new CultureInfo("fr");
                    break;
                case "it":
                case "italiano":
                    defaultCulture = new CultureInfo("it");
                    break;
                default:
                    defaultCulture = new CultureInfo(GlobalizationHelper.DefaultCultureName);
                    break;
            }

            ResourceCulture = defaultCulture;
            // Stores the two-letter name, so a later start restores this choice through the string
            // overload.
            PersistentCulture = defaultCulture.TwoLetterISOLanguageName;

            if (isInitialized)
            {
                UpdateTranslations();
            }
        }

        /// <summary>
        /// Refreshes the culture cached in TranslateExtension, then reassigns
        /// AppTextResources.Culture from GetCurrentCulture, which here returns the culture just
        /// set.
        /// </summary>
        static void UpdateTranslations()
        {
            TranslateExtension.LanguageChanged();

            AppTextResources.Culture = GetCurrentCulture();
        }


        public static void SetCurrentCulture(CultureInfo newCulture)
        {
            CultureInfo defaultCulture = null;
            if (newCulture != null)
            {
                // Only the two-letter language is compared, so "de-CH" selects de while "es-ES"
                // finds no match.
                String currentLang = newCulture.TwoLetterISOLanguageName;
                foreach (string culture in SupportedCultureNames)
                {
                    if (culture.Equals(currentLang))
                    {
                        defaultCulture = new CultureInfo(culture);
                    }
                }
            }

            // Also reached when newCulture is null.
            if (defaultCulture == null) // default language not supported, fallback to en
            {
                defaultCulture = new CultureInfo(GlobalizationHelper.DefaultCultureName);
            }

            ResourceCulture = defaultCulture;
            PersistentCulture = defaultCulture.TwoLetterISOLanguageName;

            if (isInitialized)
            {
                UpdateTranslations();
            }
        }

        /// <summary>
        /// Gets text by key from resources.
        /// </summary>
        /// <returns>The text.</returns>
        /// <param name="key">Key</param>
        public static string GetText(string key)
        {
            // GetCurrentCulture performs first-time initialization if needed, so text can be
            // fetched before any culture has been set explicitly.
            return ResourceManager.GetString(key, GetCurrentCulture());
        }
    }
}

using System;
using System.Globalization;
using System.Reflection;
using System.Resources;
using WelveRel.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelveRel
{
    /// <summary>
    /// Helper for translating Text.
    /// Usage: Text="{i18n:Translate abc}" Text="{i18n:Translate appname.MyResource, Uppercase=True}" Text=""
    /// </summary>
    [ContentProperty("Text")]
    public class TranslateExtension : IMarkupExtension
    {
        /// <summary>
        /// Shared by all instances and refreshed by LanguageChanged, which every constructor also
        /// calls, so new bindings use the current culture.
        /// </summary>
        static CultureInfo ci;
        /// <summary>
        /// Resource
        /// </summary>
        public const string ResourceId = "WelveRel.Resources.AppTextResources";
        /// <summary>
        /// Uppercase
        /// </summary>
        public bool Uppercase { get; set; } //available properties: {i18n: Translate Text=abc,Uppercase=true}

        /// <summary>
        /// Initializes a new instance of the <see cref="WelveRel.TranslateExtension"/> class.
        /// </summary>
        public TranslateExtension()
        {
            LanguageChanged();
        }

        /// <summary>
        /// Triggered when the UI language changed.
        /// </summary>
        public static void LanguageChanged()
        {
            ci = GlobalizationHelper.GetCurrentCulture();
        }

        /// <summary>
        /// Text
        /// </summary>
        public String Text { get; set; }

        /// <summary>
        /// Provides the value.
        /// </summary>
        /// <returns>The value.</returns>
        /// <param name="serviceProvider">Service provider.</param>
        public object ProvideValue(IServiceProvider serviceProvider)
        {
            // A markup extension without Text yields an empty string rather than null.
            if (Text == null)
            {
                return "";
            }

            ResourceManager resmgr = new ResourceManager(ResourceId,
                                         typeof(AppTextResources).GetTypeInfo().Assembly);

            // A failed lookup is swallowed and falls back to the key itself, so a missing resource
            // shows the raw key, e.g. "abc" for Translate abc.
            string translation = null;
            try
            {
                translation = resmgr.GetString(Text, ci);
            }
            catch (Exception)
            {
            }

            if (translation == null)
                translation = Text;
            if (Uppercase)
                return translation.ToUpper();
            else
                return translation;
        }

        public static String ProvideValueForErrorCode(int errorCode)
        {			
            // Builds keys such as ERROR_12 from the code; if no resource matches, that key string
            // is returned as it is.
            string key = "ERROR_" + errorCode;
            if (key == null)
                return "";
            
            ResourceManager resmgr = new ResourceManager(ResourceId,
                typeof(AppTextResources).GetTypeInfo().Assembly);

            string translation = null;
            try
            {
                translation = resmgr.GetString(key, ci);
            }
            catch (Exception)
            {
            }

            if (translation == null)
                translation = key;


            return translation;
        }
    }
}

/*
 * A Picker that lists the app's languages in the order GlobalizationHelper's culture map yields
 * them, with a parallel array that turns each picker index back into a culture name. The
 * constructor fills the list and preselects the current culture before it subscribes to
 * SelectedIndexChanged, so the initial selection neither switches culture nor notifies. When the
 * user picks a language, the handler sets that culture and calls OnCurrentCultureChanged with its
 * name if the culture actually changed.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using System.Globalization;
using Newtonsoft.Json;
using WelveRel.Network;

namespace WelveRel.UIForms.Views
{
	public class LanguagePicker : Picker
	{
		public Action<String> OnCurrentCultureChanged;

        protected string[] selectedIndexToLanguageShort;

		public LanguagePicker ()
		{
            RefreshLanguageList();

            SelectedIndexChanged += LanguagePicker_SelectedIndexChanged;
		}

		/// <summary>
		/// Requires a selection: when SelectedIndex is -1, the array lookup throws.
		/// </summary>
		public String GetSelectedLanguageShort()
		{
			return selectedIndexToLanguageShort[SelectedIndex];
		}
		void LanguagePicker_SelectedIndexChanged (object sender, EventArgs e)
		{
			String newLanguageShort = selectedIndexToLanguageShort[SelectedIndex];

			// The old culture is read before the set so that the comparison below can tell whether
			// anything changed.
			CultureInfo selectedCulture = GlobalizationHelper.GetCurrentCulture();
            GlobalizationHelper.SetCurrentCulture(newLanguageShort);
            // call listener only if the culture was really changed
			if (OnCurrentCultureChanged != null && selectedCulture != GlobalizationHelper.GetCurrentCulture())
			{
				OnCurrentCultureChanged(newLanguageShort);
			}
		}

		/// <summary>
		/// Display names come from GetText on each resource key, so repeated calls refresh the text
		/// while reusing the existing Items: entry i is overwritten, missing entries are appended
		/// and extras are trimmed.
		/// </summary>
		protected void RefreshLanguageList()
		{
            int indexCounter = 0;
            String currentLanguage = GlobalizationHelper.GetCurrentCulture().Name;
            Dictionary<String, String> cultureNameToDisplayNameResourceKey = GlobalizationHelper.CultureNameToResourceKey;
            // sets reversed mapping of selectedIndexToLanguageShort.
            selectedIndexToLanguageShort = new string[cultureNameToDisplayNameResourceKey.Count];
            foreach (KeyValuePair<string, string> cultureInfo in cultureNameToDisplayNameResourceKey)
            {
                string cultureName = cultureInfo.Key;
                string cultureDisplayName = GlobalizationHelper.GetText(cultureInfo.Value);
                selectedIndexToLanguageShort[indexCounter] = cultureName;

                if(indexCounter < Items.Count)
                {
                    Items[indexCounter] = cultureDisplayName;
                }
                else
                {
                    Items.Add(cultureDisplayName);
                }

                indexCounter++;
                // if this is the user's current culture, select this language
                if(cultureName.Equals(currentLanguage))
                {
                    SelectedIndex = Items.Count - 1;
                }
            }
            // Remove all remaining children
            while(indexCounter < Items.Count)
            {
                Items.RemoveAt(Items.Count - 1);
            }
		}
	}
}

/*
 * A Xamarin.Forms view with four language buttons (de, fr, en, it) that reports the user's pick
 * and highlights the app's current language. A click stores the language code in SelectedLanguage
 * and raises OnLanguageChanged, but it does not restyle the buttons. Styling comes from
 * GlobalizationHelper's current language, read only when UpdateButtonStyles runs.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelveRel.UIForms.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class LanguageButtonsView : ContentView
	{
		public delegate void LanguageChanged();
		public event LanguageChanged OnLanguageChanged;

		/// <summary>
		/// Empty until a button is clicked; it then holds the last clicked code, which may differ
		/// from the app's current language.
		/// </summary>
		public string SelectedLanguage = "";

		/// <summary>
		/// Both styles are read from application resources in the constructor; `as` leaves them
		/// null if a resource is missing or is not a Style.
		/// </summary>
		private Style ChosenStyle;
		private Style UnChosenStyle;

		public LanguageButtonsView()
		{
			InitializeComponent ();

			// copy styles
			UnChosenStyle = Application.Current.Resources ["RoundedCircleOutlineButton"] as Style;
			ChosenStyle = Application.Current.Resources ["RoundedCircleButton"] as Style;

			// set actions
			DEButton.Clicked += (object sender, EventArgs args) => { ChangeLanguage ("de"); };
			FRButton.Clicked += (object sender, EventArgs args) => { ChangeLanguage ("fr"); };
			ENButton.Clicked += (object sender, EventArgs args) => { ChangeLanguage ("en"); };
			ITButton.Clicked += (object sender, EventArgs args) => { ChangeLanguage ("it"); };

			// update button styles
			UpdateButtonStyles ();
		}

		public void Invalidate()
		{
			DEButton.Invalidate ();
			FRButton.Invalidate ();
			ENButton.Invalidate ();
			ITButton.Invalidate ();
		}

		/// <summary>
		/// Subscribers must restyle through UpdateButtonStyles after switching the language.
		/// </summary>
		void ChangeLanguage(string languageShort)
		{
			SelectedLanguage = languageShort;

			if (OnLanguageChanged != null) {
				OnLanguageChanged ();
			}

		}

		/// <summary>
		/// A current language outside the four codes, such as "es", matches no branch, so every
		/// button keeps its previous style.
		/// </summary>
		public void UpdateButtonStyles()
		{
			string currentLanguageShort = GlobalizationHelper.GetCurrentLanguageShort ();

			if (currentLanguageShort == "de") {
				SetStyleChosen (DEButton);
				SetStyleUnchosen (FRButton);
				SetStyleUnchosen (ENButton);
				SetStyleUnchosen (ITButton);
			} else if (currentLanguageShort == "fr") {
				SetStyleChosen (FRButton);
				SetStyleUnchosen (DEButton);
				SetStyleUnchosen (ENButton);
				SetStyleUnchosen (ITButton);
			} else if (currentLanguageShort == "en") {
				SetStyleChosen (ENButton);
				SetStyleUnchosen (DEButton);
				SetStyleUnchosen (FRButton);
				SetStyleUnchosen (ITButton);
			} else if (currentLanguageShort == "it") {
				SetStyleChosen (ITButton);
				SetStyleUnchosen (DEButton);
				SetStyleUnchosen (FRButton);
				SetStyleUnchosen (ENButton);
			}
		}

		void SetStyleChosen(RoundedEdgeButton b)
		{
			b.Style = ChosenStyle;
		}

		void SetStyleUnchosen(RoundedEdgeButton b)
		{
			b.Style = UnChosenStyle;
		}

	}
}

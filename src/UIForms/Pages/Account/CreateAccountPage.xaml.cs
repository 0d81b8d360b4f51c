/*
 * Registration page that collects first name, last name, email and password, validates them, and
 * submits them with a ticket id to the business facade's account creation. On success it rebuilds
 * the main page tabs on the account tab. The social sign-in buttons fill the fields from the
 * provider and submit with a generated password. A usage toggle gates every submission and hides
 * the social buttons while off. Picking a language here switches the app culture and relabels the
 * controls, and the culture in effect when the page was built is restored when it disappears.
 */
using System;
using System.Threading.Tasks;
using WelveRel.Resources;
using WelveRel.UIForms.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using WelveRel.BusinessLogic;
using WelveRel.BusinessData;

namespace WelveRel.UIForms.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class CreateAccountPage : GoogleSignInPage
	{
		/// <summary>
		/// Never null after construction: a missing ticket is replaced by one built from an empty
		/// string, so CreateClick can always read TicketId.
		/// </summary>
		private TicketData _ticketData;
        /// <summary>
        /// Captured at the end of the constructor, before any language pick, so OnDisappearing can
        /// undo culture changes made on this page.
        /// </summary>
        private string languageBefore;
		public CreateAccountPage (TicketData ticketData=null)
		{
		    _ticketData = ticketData;
		    if (_ticketData == null) _ticketData = new TicketData("");
			InitializeComponent ();

            InitializePage();
            LanguageButtonsView.SelectedLanguage = GlobalizationHelper.GetCurrentLanguageShort();
            LanguageButtonsView.OnLanguageChanged += updateLanguage;

            UsageButton.Clicked += (sender, e) => { ToggleUsageButton(); };
            TapGestureRecognizer tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += (sender, e) => { ToggleUsageButton(); };
            UsageLabel.GestureRecognizers.Add(tapGestureRecognizer);

            // usageButtonEnabled starts true, so this first toggle leaves the page off: social
            // buttons hidden, outline styles, and CreateClick ignored until the user toggles it
            // on.
            ToggleUsageButton();

            languageBefore = GlobalizationHelper.GetCurrentLanguageShort();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            GlobalizationHelper.SetCurrentCulture(languageBefore);
        }

        /// <summary>
        /// The culture is set first so the resource lookups below return texts in the newly
        /// selected language; the title is also pushed to the main page header.
        /// </summary>
        private void updateLanguage(){
            GlobalizationHelper.SetCurrentCulture(LanguageButtonsView.SelectedLanguage);
            Title = AppTextResources.REGISTER_TITLE.ToUpper();
            ((MainPage) Application.Current.MainPage).HeaderTitle = Title;
            RegisterInfoLabel.Text = AppTextResources.REGISTER_INFOTEXT;
            FirstNameEntry.Placeholder = AppTextResources.ACCOUNT_FIRSTNAME_PLACEHOLDER;
            LastNameEntry.Placeholder = AppTextResources.ACCOUNT_NAME_PLACEHOLDER;
            EmailEntry.Placeholder = AppTextResources.MISC_EMAIL_DUMMY;
            PasswordEntry.Placeholder = AppTextResources.ACCOUNT_PW_PLACEHOLER;
            UsageLabel.Text = AppTextResources.ACCOUNTSTART_USAGE_TEXT;
            CreateButton.Text = AppTextResources.REGISTER_OK_BUTTON.ToUpper();
            LanguageButtonsView.UpdateButtonStyles();
        }

        /// <summary>
        /// Shared handler for both social buttons. Such accounts have no typed password, so one is
        /// generated from 24 random bytes (Base64 gives 32 characters) before submitting through
        /// the same path as the create button.
        /// </summary>
        private void LoggedIn(string firstName, string lastName, string email)
	    {
	        FirstNameEntry.Text = firstName;
	        LastNameEntry.Text = lastName;
	        EmailEntry.Text = email;

	        PasswordEntry.Text = Convert.ToBase64String(System.Security.Cryptography.RandomNumberGenerator.GetBytes(24));
	        CreateClick(this, null);
	    }

	    private void LoginError(string error)
	    {
	        DisplayAlert("LoginError", error ?? "", "Ok");
	    }

	    private bool usageButtonEnabled = true;

        /// <summary>
        /// Each call flips the flag, then shows or hides the social buttons and swaps the filled
        /// and outline styles to match. Invalidate makes both buttons redraw with the new style.
        /// </summary>
        private void ToggleUsageButton(){
            var buttonStyleDisabled = Application.Current.Resources["RoundedEdgeOutlineButton"] as Style;
            var buttonStyleEnabled = Application.Current.Resources["RoundedEdgeButton"] as Style;
            usageButtonEnabled = !usageButtonEnabled;
            if (usageButtonEnabled){
                FacebookButton.IsVisible = true;
                GoogleButton.IsVisible = true;
                CreateButton.Style = buttonStyleEnabled;
                UsageButton.Style = buttonStyleEnabled;
            }else{
                FacebookButton.IsVisible = false;
                GoogleButton.IsVisible = false;
                CreateButton.Style = buttonStyleDisabled;
                UsageButton.Style = buttonStyleDisabled;
            }
            CreateButton.Invalidate();
            UsageButton.Invalidate();
        }

		protected void InitializePage(){
		    // The subscriptions are queued on the main thread, so they attach after the
		    // constructor has returned.
		    Device.BeginInvokeOnMainThread(()=> {
                CreateButton.Clicked += CreateClick;
                FacebookButton.LoggedIn += LoggedIn;
                GoogleButton.LoggedIn += LoggedIn;

                FacebookButton.LoginError += LoginError;
                GoogleButton.LoginError += LoginError;
            });
		}

	    protected override void OnAppearing()
	    {
	        base.OnAppearing();
            DependencyService.Get<IGoogleAnalyticsService>().TrackPageOpen("Create Account");
	        updateLanguage();
	        LanguageButtonsView.UpdateButtonStyles();
	        CreateButton.Invalidate();
	        LanguageButtonsView.Invalidate();
	    }

	    void CreateAccountPage_Disappearing(object sender, System.EventArgs e)
	    {
	    }

	    void CreateAccountPage_Appearing(object sender, System.EventArgs e)
	    {
	    }

		async void CreateClick (object sender, System.EventArgs args)
		{
		  

            // While usage is off, clicks are ignored without any message, including submissions
            // from social login.
            if (usageButtonEnabled){
		    FirstNameEntry.Unfocus();
		    LastNameEntry.Unfocus();
		    EmailEntry.Unfocus();

		    if (ValidateAccountData())
			{
			    
                ((App)Xamarin.Forms.Application.Current).SetGlobalBlockingLoadingIndicator(true);
                // The loading indicator is cleared after the try/catch, so it turns off on
                // success, refusal and exception alike.
                try
				{
					var selectedLanguage = LanguageButtonsView.SelectedLanguage;


					// Names and email are trimmed, but the password is sent as entered. A false
					// result is a refusal without an exception and gets the generic error dialog.
					if (await BusinessFacade.Instance.CreateAccount(FirstNameEntry.Text.Trim(), LastNameEntry.Text.Trim(),
						EmailEntry.Text.Trim(), PasswordEntry.Text, selectedLanguage,_ticketData.TicketId))
					{
						((MainPage) Application.Current.MainPage).BuildTabsContent(true,TabBarView.TabId.Account);
					}
					else
					{
						// Displays an error
						await
							DisplayAlert(AppTextResources.REGISTER_DIALOG_ERROR_TITLE, AppTextResources.REGISTER_DIALOG_ERROR_TEXT,
								AppTextResources.MISC_OK);
					}
				}
				catch (Exception ex)
				{
					await HandleException(ex);
				}
                ((App)Xamarin.Forms.Application.Current).SetGlobalBlockingLoadingIndicator(false);
			}
            }
		}

		private bool ValidateAccountData()
		{
			// Only null or empty counts as missing, so whitespace-only names pass this check.
			// Emptiness is checked before the password format.
			if (string.IsNullOrEmpty(EmailEntry.Text) || string.IsNullOrEmpty(PasswordEntry.Text) ||
				string.IsNullOrEmpty(FirstNameEntry.Text) || string.IsNullOrEmpty(LastNameEntry.Text))
			{
				DisplayAlert(AppTextResources.REGISTER_DIALOG_FORM_TITLE, AppTextResources.REGISTER_DIALOG_FORM_TEXT,
					AppTextResources.MISC_OK);
				return false;
			}
			if (!BusinessFacade.Instance.ValidatePasswordFormat(this.PasswordEntry.Text))
			{	
				DisplayAlert(AppTextResources.DIALOG_PASSWORD_FORMAT_TITLE, AppTextResources.DIALOG_PASSWORD_FORMAT_TEXT, AppTextResources.MISC_OK);
				return false;
			}
			return true;
		}

		/// <summary>
		/// A BackendResponseException shows its own message under the registration error title.
		/// Every other exception goes to the general handler.
		/// </summary>
		private async Task HandleException(Exception e)
		{
			if (e is BackendResponseException)
			{
				await
					DisplayAlert(AppTextResources.REGISTER_DIALOG_ERROR_TITLE, e.Message, AppTextResources.MISC_OK);
			}
			else
			{
				await this.ShowGeneralUserExceptionMessage(e);
			}
		}
	}
}

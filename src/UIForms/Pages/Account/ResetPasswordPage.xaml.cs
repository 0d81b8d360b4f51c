/*
 * Lets a user request a password reset email by address. The constructor prefills the email field
 * and wires the button and text events. When MainPage reports a tab switch to this page,
 * OnAppearing runs again. Sending checks the format, shows a blocking loader around the business
 * facade request, then either confirms and calls MainPage's back handler or shows an error.
 * Editing the field hides the success message.
 */
using System;
using WelveRel;
using WelveRel.Resources;
using WelveRel.UIForms.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using WelveRel.UIForms.Pages;

namespace WelveRel.UIForms.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ResetPasswordPage : ContentPage
	{
		public ResetPasswordPage (string emailEntryText = null)
		{
			InitializeComponent ();
			// Null, empty or whitespace-only input leaves the field empty; for example "  " is not
			// copied in.
			if (!String.IsNullOrEmpty (emailEntryText) && !String.IsNullOrWhiteSpace (emailEntryText)) {
				EmailEntry.Text = emailEntryText;
			} else {
				EmailEntry.Text = String.Empty;
			}
			SendReset.Clicked += SendResetClicked;
			EmailEntry.TextChanged += EmailEntryChanged;

			// Only a tab change whose page argument is this instance re-runs OnAppearing, which
			// tracks the page again and hides the success message.
			MessagingCenter.Subscribe<MainPage, Page>(this, MainPage.TAB_CHANGED_MESSAGE, (sender, pageArg) => {
				if (this.Equals(pageArg)) {
					this.OnAppearing();
				}
			}
			);
		}
		protected override void OnAppearing ()
		{
			base.OnAppearing ();
			DependencyService.Get<IGoogleAnalyticsService>().TrackPageOpen("Reset Password");
			SuccessMessage.IsVisible = false;
		}

		async void SendResetClicked (object sender, System.EventArgs e)
		{
			String potentialEmail = EmailEntry.Text;
			EmailEntry.Unfocus ();
			// An invalid format skips the request and the loader, and only shows the error alert.
			if (BusinessFacade.Instance.ValidateEmailFormat (potentialEmail)) {
				(Application.Current as App).SetGlobalBlockingLoadingIndicator (true);
				try {
					// A false result gets the email error alert and an exception gets the general
					// message; after either one, the loader is switched off below.
					var isReset = await BusinessFacade.Instance.RequestPasswordForgotten(potentialEmail);
					if (isReset) {
						EmailEntry.Text = String.Empty;
						SuccessMessage.IsVisible = true;
						await this.DisplayAlert (AppTextResources.RESET_PASSWORD_CONFIRMATION_TITLE, AppTextResources.RESET_PASSWORD_CONFIRMATION_TEXT, AppTextResources.MISC_OK);
						var homePage = Application.Current.MainPage as MainPage;
						if (homePage != null) {
							homePage.BackButton_Tapped (null, null);
						}
					} else {
						await this.DisplayAlert (AppTextResources.MISC_ERROR, AppTextResources.RESET_PASSWORD_EMAIL_DIALOG_TEXT, AppTextResources.MISC_OK);
					}
				} catch(Exception gex) {
					await this.ShowGeneralUserExceptionMessage (gex);
				}
				(Application.Current as App).SetGlobalBlockingLoadingIndicator (false);
			} else {
				this.DisplayAlert (AppTextResources.MISC_ERROR, AppTextResources.RESET_PASSWORD_EMAIL_DIALOG_TEXT, AppTextResources.MISC_OK);
			}
		}

		void EmailEntryChanged (object sender, Xamarin.Forms.TextChangedEventArgs e)
		{
			// Any edit hides a success message left from an earlier request.
			SuccessMessage.IsVisible = false;
		}
	}
}

/*
 * Login screen. The constructor wires the two buttons. A login first checks that email and
 * password are both non-empty, then awaits the business login while a global blocking loading
 * indicator is shown. Success rebuilds the main page's tabs with the account tab selected. A false
 * result or a caught exception ends in an alert, and the indicator is switched off after the try
 * block.
 */
using System;
using System.Threading.Tasks;
using WelveRel.BusinessLogic;
using WelveRel.Resources;
using WelveRel.UIForms.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelveRel.UIForms.Pages {
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class LoginPage : ContentPage {
		
		//--------------------------------------------------------------------------------------

		public LoginPage(int ticketCodeToAdd = -1) {
			InitializeComponent();

			this.LoginButton.Clicked += this.LoginClick;
			this.PasswordForgotten.Clicked += this.PasswordForgottenClicked;
		}
	

		//--------------------------------------------------------------------------------------
	

		private void PasswordForgottenClicked(object sender, EventArgs e) {
			// Hands the currently typed email, which may be null or empty, to the reset page.
			MainPage.NavigationPushAsync(this, new ResetPasswordPage(this.EmailEntry.Text), true);
		}


		//--------------------------------------------------------------------------------------
	

		protected override void OnAppearing() {
			base.OnAppearing();

			DependencyService.Get<IGoogleAnalyticsService>().TrackPageOpen("Login");

		}

	
		//--------------------------------------------------------------------------------------	

		protected override void OnDisappearing() {
			base.OnDisappearing();

		}


		//========================================================================================= 
		// UI
		//========================================================================================= 

		
		private async void LoginClick(object sender, EventArgs args) {
			// When this check fails, only the form alert appears and no loading indicator is
			// shown.
			if (this.ValidLoginData()) {

				// Start login...

				((App)Application.Current).SetGlobalBlockingLoadingIndicator(true);

				try {

					// Dismiss keyboard

					this.EmailEntry.Unfocus();
					this.PasswordEntry.Unfocus();
				
					// Execute login...

					bool loginSuccessful = await BusinessFacade.Instance.Login(this.EmailEntry.Text, this.PasswordEntry.Text);
					// A false result means the login was refused without an exception, so a
					// generic error alert is shown.
					if (loginSuccessful) {
						((MainPage)Application.Current.MainPage).BuildTabsContent(true, TabBarView.TabId.Account);
					}
					else {
						await this.DisplayAlert(AppTextResources.LOGIN_DIALOG_ERROR_TITLE, AppTextResources.LOGIN_DIALOG_ERROR_TEXT, AppTextResources.MISC_OK);
					}
				}
				catch (Exception e) {
					// Exceptions from unfocusing, logging in or rebuilding the tabs are caught
					// here, so execution continues to the indicator reset below.
					await this.HandleException(e);
				}

				((App)Application.Current).SetGlobalBlockingLoadingIndicator(false);

			}
			else {
				this.DisplayAlert(AppTextResources.LOGIN_DIALOG_FORM_TITLE, AppTextResources.LOGIN_DIALOG_FORM_TEXT, AppTextResources.MISC_OK);
			}
		}
		

		private bool ValidLoginData() {
			return !String.IsNullOrEmpty(this.EmailEntry.Text) && !String.IsNullOrEmpty(this.PasswordEntry.Text);
		}


		private async Task HandleException(Exception e) {
			// Backend errors show their own message; every other exception goes to the shared
			// general message.
			if (e is BackendResponseException) {
				await this.DisplayAlert(AppTextResources.LOGIN_DIALOG_ERROR_TITLE, e.Message, AppTextResources.MISC_OK);
			}
			else {

				await this.ShowGeneralUserExceptionMessage(e);
			
			}
		}
	}
}

/*
 * Lets the user change their password: the current and new passwords are each checked against the
 * password format before a change request goes to the business layer. Each time the page appears,
 * both fields are cleared and the success message is hidden. This also happens when MainPage
 * broadcasts a tab change naming this page. On success the page shows a confirmation and triggers
 * MainPage's back action. Backend errors show their own message, and other errors go to a general
 * handler.
 */
using System;
using WelveRel.BusinessLogic;
using WelveRel.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelveRel.UIForms.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ChangePasswordPage : ContentPage
	{
		public ChangePasswordPage()
		{
			this.InitializeComponent();
		    this.ChangePasswordButton.Clicked += ChangePasswordButton_Clicked;
            this.CurrentPasswordEntry.TextChanged += this.EntryTextChanged;
            this.NewPasswordEntry.TextChanged += this.EntryTextChanged;
            // MainPage sends the newly selected page as the message argument, so the reset in
            // OnAppearing runs only when that page is this instance.
            MessagingCenter.Subscribe<MainPage, Page>(this, MainPage.TAB_CHANGED_MESSAGE, (sender, pageArg) => 
            {
                if (this.Equals(pageArg))
                {
                    this.OnAppearing();
                }
            });
        }

	    /// <summary>
	    /// Any edit to either password hides the success banner left over from an earlier change.
	    /// </summary>
	    private void EntryTextChanged(object sender, TextChangedEventArgs e)
	    {
            this.SuccessMessage.IsVisible = false;
	    }

	    /// <summary>
	    /// Runs both from the framework and from the tab-change subscription, so analytics tracking
	    /// and the field reset happen on each visit.
	    /// </summary>
	    protected override void OnAppearing()
		{
			base.OnAppearing();

			DependencyService.Get<IGoogleAnalyticsService>().TrackPageOpen("Change Password");

	        // Reset
	        this.CurrentPasswordEntry.Text = string.Empty;
	        this.NewPasswordEntry.Text = string.Empty;
	        this.SuccessMessage.IsVisible = false;
		}

	    /// <summary>
	    /// Both format checks return before the loading indicator is switched on, so an invalid
	    /// entry leaves nothing to switch off.
	    /// </summary>
	    private async void ChangePasswordButton_Clicked(object sender, EventArgs e)
	    {
	        // Check if password is formwated according to the PW policy.
	        if (!BusinessFacade.Instance.ValidatePasswordFormat(this.CurrentPasswordEntry.Text))
	        {
	            await this.DisplayAlert(AppTextResources.LOGIN_DIALOG_FORM_TITLE, AppTextResources.CHANGE_PASSWORD_TEXT, AppTextResources.MISC_OK);
	            return;
	        }

	        if (!BusinessFacade.Instance.ValidatePasswordFormat(this.NewPasswordEntry.Text))
	        {
	            await this.DisplayAlert(AppTextResources.DIALOG_PASSWORD_FORMAT_TITLE, AppTextResources.DIALOG_PASSWORD_FORMAT_TEXT, AppTextResources.MISC_OK);
	            return;
	        }

	        (Application.Current as App).SetGlobalBlockingLoadingIndicator(true);

	        try
	        {
	            bool success = await BusinessFacade.Instance.ChangePassword(this.CurrentPasswordEntry.Text, this.NewPasswordEntry.Text);

	            // A false result without an exception shows the rejected dialog and keeps the
	            // typed passwords for correction.
	            if (!success)
	            {
	                await
	                    this.DisplayAlert(AppTextResources.CHANGE_ACC_DIALOG_ERROR_TITLE,
	                        AppTextResources.CHANGE_PW_DIALOG_REJECTED_TEXT, AppTextResources.MISC_OK);
	            }
	            else
	            {
	                // Clear password entries on success
	                this.CurrentPasswordEntry.Text = string.Empty;
	                this.NewPasswordEntry.Text = string.Empty;

	                this.SuccessMessage.IsVisible = true;

                    await this.DisplayAlert(AppTextResources.CHANGE_PASSWORD_TITLE, AppTextResources.CHANGE_PASSWORD_CONFIRMATION, AppTextResources.MISC_OK);

                    // The back action is skipped when the application's main page is not a
                    // MainPage; the handler is called with null sender and arguments.
                    MainPage mainPage = Application.Current.MainPage as MainPage;
	                if (mainPage != null)
	                {
	                    mainPage.BackButton_Tapped(null, null);
	                }
                }

	        }
	        catch (Exception ex)
	        {
	            // Exceptions from the request or the dialogs end up here, and execution then
	            // continues to switch the loading indicator off.
	            await this.HandleException(ex);
	        }

	        (Application.Current as App).SetGlobalBlockingLoadingIndicator(false);
        }

	    private async System.Threading.Tasks.Task HandleException(Exception e)
	    {
	        // A backend response error shows its own message under the account-error title.
	        if (e is BackendResponseException)
	        {
	            await this.DisplayAlert(AppTextResources.CHANGE_ACC_DIALOG_ERROR_TITLE, e.Message, AppTextResources.MISC_OK);
	        }
	        else
	        {
	            await this.ShowGeneralUserExceptionMessage(e);
	        }
	    }
	}
}

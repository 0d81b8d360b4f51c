/*
 * Lets the user edit the account's first name, last name and language, and offers buttons for
 * changing the password, opening the AGB page and logging out. The constructor wires the buttons
 * and binds the page to its own properties. Each time the page appears it reloads the account
 * through BusinessFacade. While that runs it flips the loading, content and empty-text flags, and
 * it keeps the entry text-changed handlers detached. Saving validates the entries and sends the
 * trimmed values with the selected language. On success it mirrors them locally and rebuilds the
 * main page's tabs.
 */
using WelveRel.BusinessData;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelveRel.UIForms.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EditAccountPage : ContentPage
    {
		/// <summary>
		/// Backs IsLoading; the setter raises a change notification only when the value actually
		/// differs.
		/// </summary>
		private bool _isLoading;
		public bool IsLoading
		{
			get { return _isLoading; }
			set
			{
				if (_isLoading != value)
				{
					_isLoading = value;
					OnPropertyChanged("IsLoading");
				}
			}
		}

		private bool _showEmptyListText;
		public bool ShowEmptyListText
		{
			get { return _showEmptyListText; }
			set
			{
				if (_showEmptyListText != value)
				{
					_showEmptyListText = value;
					OnPropertyChanged("ShowEmptyListText");
				}
			}
		}

		/// <summary>
		/// Backs ShowContentGrid; its setter also notifies ShowEmptyListText and redraws the iOS
		/// round buttons on every assignment, even an unchanged one.
		/// </summary>
		private bool _showContentGrid;
		public bool ShowContentGrid
		{
			get { return _showContentGrid; }
			set
			{
				if (_showContentGrid != value)
				{
					_showContentGrid = value;
					OnPropertyChanged("ShowContentGrid");
					OnPropertyChanged("ShowEmptyListText");
				}
				InvalidateRoundEdgeButtons();
			}
		}

        /// <summary>
        /// Unlike the flag properties, the name and language setters notify on every assignment,
        /// including the same value.
        /// </summary>
        private string _firstName;
        public string FirstName
        {
            get { return _firstName; }
            set
            {
                _firstName = value;
                OnPropertyChanged("FirstName");
            }
        }

        private string _lastName;
        public string LastName
        {
            get { return _lastName; }
            set
            {
                _lastName = value;
                OnPropertyChanged("LastName");
            }
        }


        private string _lang;
        public string Language
        {
            get { return _lang; }
            set
            {
                _lang = value;
                OnPropertyChanged("Language");
            }
        }

		public EditAccountPage()
        {
			InitializeComponent();
			InitializePage();
            LanguageButtonsView.SelectedLanguage = GlobalizationHelper.GetCurrentLanguageShort();
            LanguageButtonsView.OnLanguageChanged += updateLanguage;
        }

        /// <summary>
        /// Switches the current culture to the selected language only long enough to read the page
        /// texts in that language, then restores the previous culture. The choice is therefore
        /// previewed on this page without being applied app-wide until saved.
        /// </summary>
        protected void updateLanguage()
        {
            var oldLangShort = GlobalizationHelper.GetCurrentLanguageShort();
            GlobalizationHelper.SetCurrentCulture(LanguageButtonsView.SelectedLanguage);
            Title = WelveRel.Resources.AppTextResources.EDIT_ACCOUNT_TITLE.ToUpper();
            ((MainPage)Application.Current.MainPage).HeaderTitle = Title;
            EmptyListLabel.Text = WelveRel.Resources.AppTextResources.EDIT_ACCOUNT_NOTLOADED;
            EditAccountText.Text = WelveRel.Resources.AppTextResources.EDIT_ACCOUNT_TEXT;
            FirstNameEntry.Placeholder = WelveRel.Resources.AppTextResources.ACCOUNT_FIRSTNAME_PLACEHOLDER;
            LastNameEntry.Placeholder = WelveRel.Resources.AppTextResources.ACCOUNT_NAME_PLACEHOLDER;
            EditButton.Text = WelveRel.Resources.AppTextResources.EDIT_ACCOUNT_EDIT_BUTTON.ToUpper();
            SuccessMessage.Text = WelveRel.Resources.AppTextResources.EDIT_ACCOUNT_EDIT_CONFIRMATION;
            ChangePasswordButton.Text = WelveRel.Resources.AppTextResources.EDIT_ACCOUNT_CHANGE_PW_BUTTON.ToUpper();
            AGBButton.Text = WelveRel.Resources.AppTextResources.EDIT_ACCOUNT_AGB_BUTTON.ToUpper();
            LogoutButton.Text = WelveRel.Resources.AppTextResources.LOGOUT_BUTTON.ToUpper();
            LanguageButtonsView.UpdateButtonStyles();
            GlobalizationHelper.SetCurrentCulture(oldLangShort);
            // Treats the language switch as an unsaved edit, hiding the success message and
            // showing the edit button again.
            EntryChanged(null, null);
        }

        protected void InitializePage()
		{
			// Makes the page its own binding source, so the XAML binds to IsLoading,
			// ShowContentGrid, FirstName and the other properties above.
			BindingContext = this;
			EditButton.Clicked += EditAccount;
			ChangePasswordButton.Clicked += NavigateToChangePassword;
			AGBButton.Clicked += NavigateToAGBs;
			LogoutButton.Clicked += ContentPageExtensions.Logout;
		}

		/// <summary>
		/// Any edit invalidates an earlier save confirmation and offers saving again; sender and
		/// args are unused, so it can be called with nulls.
		/// </summary>
		void EntryChanged(object sender, TextChangedEventArgs e)
		{
			SuccessMessage.IsVisible = false;
            EditButton.IsVisible = true;
        }

		protected override async void OnAppearing()
		{
			DependencyService.Get<IGoogleAnalyticsService>().TrackPageOpen("Edit Account");
			// Detaching before the reload stops text changes made during loading from running
			// EntryChanged. Removing before adding also keeps repeated appearances from attaching
			// the handler twice.
			FirstNameEntry.TextChanged -= EntryChanged;
			LastNameEntry.TextChanged -= EntryChanged;
			await ReloadAccountData();
			base.OnAppearing();
			FirstNameEntry.TextChanged += EntryChanged;
			LastNameEntry.TextChanged += EntryChanged;
			InvalidateRoundEdgeButtons();
            LanguageButtonsView.Invalidate();
        }

		/// <summary>
		/// Returns true only when GetAccountInfos completed without throwing and yielded an object.
		/// On an exception accData stays null, an error message is shown, and the empty-list text
		/// replaces the content grid.
		/// </summary>
		public async Task<bool> ReloadAccountData()
		{
			IsLoading = true;
			ShowContentGrid = false;
			ShowEmptyListText = false;

			AccountData accData = null;
			try
			{
				accData = await BusinessFacade.Instance.GetAccountInfos();
				FirstName = accData.FirstName;
				LastName = accData.LastName;
                Language = accData.Language;
            }
            catch (Exception e)
			{
				this.ShowGeneralUserExceptionMessage(e);
			}

			var success = accData != null;
			IsLoading = false;
			ShowContentGrid = success;
			ShowEmptyListText = !success;
			return success;
		}

		/// <summary>
		/// The blocking indicator is cleared after the try/catch, so it is released whether
		/// UpdateAccount succeeds, returns false or throws. A false result changes nothing on
		/// screen.
		/// </summary>
		private async void EditAccount(object sender, EventArgs args)
        {
			if (ValidAccountData())
			{
				string firstNameText = FirstNameEntry.Text.Trim();
				string lastNameText = LastNameEntry.Text.Trim();
                var selectedLanguage = LanguageButtonsView.SelectedLanguage;

                ((App)Application.Current).SetGlobalBlockingLoadingIndicator(true);
				try
				{
					// Unfocusing both entries before the await dismisses the keyboard while the
					// update runs.
					FirstNameEntry.Unfocus();
					LastNameEntry.Unfocus();

					bool success = await BusinessFacade.Instance.UpdateAccount(firstNameText, lastNameText, selectedLanguage);
					if (success)
					{
						FirstName = firstNameText;
						LastName = lastNameText;
                        Language = selectedLanguage;
                        SuccessMessage.IsVisible = true;
                        EditButton.IsVisible = false;


                        await DisplayAlert(WelveRel.Resources.AppTextResources.EDIT_ACCOUNT_TITLE, WelveRel.Resources.AppTextResources.EDIT_ACCOUNT_EDIT_CONFIRMATION, WelveRel.Resources.AppTextResources.MISC_OK);
                        ((MainPage)Application.Current.MainPage).BuildTabsContent(true, Views.TabBarView.TabId.Account);
                    }
				}
				catch (Exception e)
				{
					await HandleException(e);
				}
				((App)Application.Current).SetGlobalBlockingLoadingIndicator(false);
			}
			else
			{
				await DisplayAlert(WelveRel.Resources.AppTextResources.CHANGE_ACC_DIALOG_FORM_TITLE, WelveRel.Resources.AppTextResources.CHANGE_ACC_DIALOG_FORM_TEXT, WelveRel.Resources.AppTextResources.MISC_OK);
			}
        }

		private void NavigateToChangePassword(object sender, EventArgs args)
		{
			MainPage.NavigationPushAsync(this, new ChangePasswordPage(), true);
		}

		private void NavigateToAGBs(object sender, EventArgs args)
		{
			MainPage.NavigationPushAsync(this, new AGBsPage(), true);
		}

		/// <summary>
		/// Checks only for null or empty text; the values are trimmed later, when saving.
		/// </summary>
		private bool ValidAccountData()
		{
			return !String.IsNullOrEmpty(FirstNameEntry.Text) && !String.IsNullOrEmpty(LastNameEntry.Text);
		}


		/// <summary>
		/// Backend responses show their own message under the change-account error title; all other
		/// exceptions get the general user message.
		/// </summary>
		private async Task HandleException (Exception e) 
		{
			if (e is BusinessLogic.BackendResponseException)
			{
				await DisplayAlert (WelveRel.Resources.AppTextResources.CHANGE_ACC_DIALOG_ERROR_TITLE, e.Message, WelveRel.Resources.AppTextResources.MISC_OK);
			}
			else {
				await this.ShowGeneralUserExceptionMessage(e);
			}
        }

		/// <summary>
		/// Redraws the rounded buttons on iOS only; other platforms are left unchanged.
		/// </summary>
		void InvalidateRoundEdgeButtons()
        {
            if (Device.RuntimePlatform == Device.iOS)
            {
                EditButton.Invalidate();
                ChangePasswordButton.Invalidate();
                AGBButton.Invalidate();
            }
        }
	}
}

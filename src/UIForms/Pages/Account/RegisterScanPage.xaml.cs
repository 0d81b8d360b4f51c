/*
 * Reads tickets in ticket mode, asks the business layer whether a scanned ticket already has an
 * account, then opens the login or account-creation page. A global blocking loading indicator
 * covers the backend call. On failure an alert is shown and no page is opened. QR code scans just
 * show an alert.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using WelveRel.BusinessLogic;
using WelveRel.Resources;
using WelveRel.BusinessData;

namespace WelveRel.UIForms.Pages
{
	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class RegisterScanPage : ScanPage
	{
		public RegisterScanPage ()
		{
			InitializeComponent ();
			// Must run after InitializeComponent so that ScanView exists.
			Init (ScanView, ScanPage.ScanMode.Ticket, true);
		}

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            DependencyService.Get<IGoogleAnalyticsService>().TrackPageOpen("Register Scan");
        }

        protected override async void TicketScanned(TicketData data)
		{
			bool ticketTaken = false;
			// Set only when ValidateTicket returns, so any exception leaves it false and
			// navigation is skipped.
			bool ticketValidated = false;

			(Application.Current as App).SetGlobalBlockingLoadingIndicator (true);
			try {
				ticketTaken = await BusinessFacade.Instance.ValidateTicket (data.TicketId);
				ticketValidated = true;
			} catch (Exception e) {
				if (e is BackendResponseException) {
					await DisplayAlert (AppTextResources.MISC_ERROR, e.Message, AppTextResources.MISC_OK);
				} else {
					await this.ShowGeneralUserExceptionMessage(e);
				}
			}
			(Application.Current as App).SetGlobalBlockingLoadingIndicator (false);
			// The indicator is already cleared here, so a failed validation still releases the
			// blocking overlay.
			if (!ticketValidated)
				return;

			if (ticketTaken) {
				//there is already an account for this ticket. attempt to login
				MainPage.NavigationPushAsync (this, new LoginPage (-1), true);
			} else {
				//new ticket scaned. create new account on it.
				MainPage.NavigationPushAsync (this, new CreateAccountPage (data), true);
			}
		}

		protected override void QRCodeScanned(string data)
		{
			DisplayAlert ("not implemented", "qr scan handling not implemented", "ok");
		}
	}
}

/*
 * Ticket-mode scanner page that sends the scanned ticket id to the business facade and navigates
 * back when the call succeeds. A global blocking loading indicator covers the request. On failure
 * the indicator is cleared and scanning restarts so another code can be tried. Backend errors show
 * their message in an alert, and other exceptions go to the general error helper.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;


using WelveRel.BusinessData;
using WelveRel.BusinessLogic;
using WelveRel.Resources;


using ZXing.Net.Mobile;
using ZXing.Net.Mobile.Forms;


namespace WelveRel.UIForms.Pages {

	[XamlCompilation(
		XamlCompilationOptions.Compile
	)]
	public partial class TicketScanPage : ScanPage {

		public TicketScanPage() {
			InitializeComponent();

			Init(this.ScanView, ScanMode.Ticket);
		}


		protected override void OnAppearing() {
			base.OnAppearing();

			DependencyService.Get<IGoogleAnalyticsService>().TrackPageOpen("Ticket Scanning");
		}



		/// <summary>
		/// Because this method is async void, control returns to the base callback at the first
		/// await, before the request completes.
		/// </summary>
		protected async override void TicketScanned(TicketData data) {
			(Application.Current as App).SetGlobalBlockingLoadingIndicator(true);

			try {
				var success = await AddTicket(data);
				if (success) {
					await (Application.Current as App).SetGlobalBlockingLoadingIndicator(false);
					await Navigation.PopAsync();
					return;
				}
			}
			catch (Exception e) {
				if (e is BackendResponseException) {
					await DisplayAlert(
						AppTextResources.MISC_ERROR,
						e.Message,
						AppTextResources.MISC_OK
					);
				} else {
					await this.ShowGeneralUserExceptionMessage (e);
				}
			}

			(Application.Current as App).SetGlobalBlockingLoadingIndicator(false);

			SetIsScanning(true);
		}


		/// <summary>
		/// Exceptions are reported here and turned into false, so the caller usually receives false
		/// rather than the exception.
		/// </summary>
		protected async System.Threading.Tasks.Task<bool> AddTicket(TicketData data) {
			try {
				return await BusinessFacade.Instance.AddTicket(data.TicketId);

			}
			catch (Exception e) {
				if (e is BackendResponseException) {
					await DisplayAlert(
						AppTextResources.MISC_ERROR,
						e.Message,
						AppTextResources.MISC_OK
					);
				} else {
					await this.ShowGeneralUserExceptionMessage (e);
				}
			}

			return false;
		}


		/// <summary>
		/// Never reached from the base callback, since this page is initialised in Ticket mode.
		/// </summary>
		protected override void QRCodeScanned(string data) {
			throw new NotImplementedException ("QRCodeScanned() not implemented for TickedScanPage");
		}
	}
}

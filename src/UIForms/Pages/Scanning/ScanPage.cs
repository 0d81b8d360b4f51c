/*
 * Abstract base page that ties a ZXing scanner view to one barcode family and hands each decoded
 * result to a subclass hook. A subclass calls Init once with its view and mode. After that,
 * OnAppearing and OnDisappearing turn scanning on and off, and while scanning is on a loop asks
 * for autofocus again every three seconds. Each result pauses scanning and is handled on the main
 * thread, and scanning resumes afterwards. A ticket that fails validation or parsing shows an
 * alert.
 */
using System;

using Xamarin.Forms;
using ZXing;
using ZXing.Mobile;
using ZXing.Net.Mobile;
using ZXing.Net.Mobile.Forms;

using System.Threading.Tasks;

using WelveRel.Resources;
using WelveRel.BusinessData;
using System.Collections.Generic;


namespace WelveRel.UIForms.Pages {
	public abstract class ScanPage : ContentPage {

		private ZXingScannerView _scanView;

		public enum ScanMode { Ticket = 0, QRCode = 1 };
		private ScanMode _mode;


		private bool _RetriggerAutoFocus;


		protected abstract void TicketScanned (TicketData data);
		protected abstract void QRCodeScanned (String data);


		/// <summary>
		/// Must run before the page appears, because OnAppearing reaches _scanView through
		/// SetIsScanning. Ticket mode accepts all 1D formats, and the other mode accepts only QR.
		/// </summary>
		protected void Init (ZXingScannerView view, ScanMode mode, bool retriggerAutoFocus = true) {
			_scanView = view;
			_mode = mode;
			_RetriggerAutoFocus = retriggerAutoFocus;

			var options = new MobileBarcodeScanningOptions ();

			if (_mode == ScanMode.Ticket) {
				options.PossibleFormats = new List<BarcodeFormat> {
					BarcodeFormat.All_1D, 
				};
			} else {
				options.PossibleFormats = new List<BarcodeFormat> {
					BarcodeFormat.QR_CODE, 
				};
			}

			_scanView.Options = options;

			_scanView.OnScanResult += ScanCallback;

			AddTapFocusRecognizer (_scanView);
		}


		/// <summary>
		/// The condition is checked again after each 3-second delay, so the loop ends once scanning
		/// stops or retriggering is turned off.
		/// </summary>
		private async void TriggerAutoFocus() {
			while(CanRetrigger()) {
				_scanView.AutoFocus ();

				if (CanRetrigger ()) {
					await Task.Delay (3000);
				}
			}

		}


		private bool CanRetrigger() {
			return _RetriggerAutoFocus && this != null && _scanView != null && _scanView.IsScanning;
		}


		protected override void OnAppearing() {
			base.OnAppearing();

			SetIsScanning (true);
		}


		private void AddTapFocusRecognizer(View view) {
			var gesture = new TapGestureRecognizer ();
			gesture.Tapped += (sender, e) => {
				_scanView.Focus ();
			};

			view.GestureRecognizers.Add (gesture);
		}


		protected void SetIsScanning(bool isScanning) {
			_scanView.IsScanning = isScanning;

			if (_scanView.IsScanning) {
				TriggerAutoFocus ();
			}
		}


		protected override void OnDisappearing() {
			base.OnDisappearing();

			SetIsScanning (false);
		}


		private void ScanCallback (ZXing.Result result) {
			// Pausing first keeps further results from arriving while this one is being handled.
			_scanView.IsScanning = false;

			Device.BeginInvokeOnMainThread(async () => {
				// Process scanning result.
		
				if (_mode == ScanMode.Ticket) {
					try {
						var data = result.ToString();	
						TicketData ticketData = null;
						// Only payloads of 16, 18 or 20 characters reach the factory. A
						// 17-character code, for example, leaves ticketData null and leads to the
						// invalid-code alert.
						if (!string.IsNullOrWhiteSpace(data) && (data.Length == 16 || data.Length == 18 || data.Length == 20)) {
							ticketData = BusinessDataFactory.CreateTicketData(data);
						}
						if (ticketData != null) {
							TicketScanned(ticketData);
						} else {
							await ShowInvalidCodeAlert();
						}
					} catch (Exception ex) {
						await ShowInvalidCodeAlert();
					}
				} else {
					try {
						QRCodeScanned(result.ToString());
					} catch (Exception ex) {
						await ShowInvalidCodeAlert();
					}
				}

				// Runs only after the hook and any awaited alert have finished, so scanning
				// resumes whether handling succeeded or failed.
				_scanView.IsScanning = true;
			});
		}


		protected async Task ShowInvalidCodeAlert() {
			await DisplayAlert(
				AppTextResources.TICKET_SCAN_INVALID_CODE_TITLE,
				AppTextResources.TICKET_SCAN_INVALID_CODE_TEXT,
				AppTextResources.MISC_OK
			);

			SetIsScanning (true);
		}
	}
}

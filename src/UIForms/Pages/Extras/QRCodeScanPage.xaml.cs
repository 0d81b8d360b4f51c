/*
 * Scans QR codes and opens the decoded text in the device's URI handler, but only when it is an
 * http or https address. Other schemes are ignored.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using ZXing.Net.Mobile.Forms;

using WelveRel.ViewModel;
using WelveRel.BusinessData;
using WelveRel.UIForms.Pages;

using Plugin.Share;

namespace WelveRel
{
	/// <summary>
    ///     MVVM ViewController class.
	/// </summary>
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class QRCodeScanPage : ScanPage
	{

        /// <summary>
        ///     Sets the ScanMode to QRCode.
        /// </summary>
		public QRCodeScanPage()
		{
			InitializeComponent();

            // ScanView comes from the XAML, so this call has to follow InitializeComponent. The
            // base page is set to QR code mode.
            Init(ScanView, ScanMode.QRCode, true);
		}

        protected override void OnAppearing()
        {
            base.OnAppearing();

            DependencyService.Get<IGoogleAnalyticsService>().TrackPageOpen("Specials Scanning");
        }

        protected override void QRCodeScanned(string data)
		{
            var uri = new Uri(data);

            if (!string.Equals(uri.Scheme, "http", StringComparison.OrdinalIgnoreCase) &&
                !string.Equals(uri.Scheme, "https", StringComparison.OrdinalIgnoreCase))
                return;

            Device.OpenUri(uri);
		}

        protected override void TicketScanned(TicketData data)
		{
            throw new NotImplementedException("TicketScanned() not implemented for TickedScanPage");
		}

	}

}

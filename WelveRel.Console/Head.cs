// The phone head's part: registers the platform services, the custom renderers and the device commands on the console platform
using System;
using System.Collections.Generic;
using System.Linq;
using NControl.Abstractions;
using WelveRel.BusinessLogic.MediaDownload;
using WelveRel.BusinessLogic.MediaPicker;
using WelveRel.BusinessLogic.Security;
using WelveRel.UIForms.Views;
using Xamarin.Forms;
using Xamarin.Forms.Platform;
using ZXing.Net.Mobile.Forms;

namespace WelveRel.Console
{
	/// <summary>
	/// Holds the data folder and wires services, view handlers and device commands into one
	/// platform. Setup must run before the app starts, because KeyService and MediaDownloader build
	/// their paths from DataFolder.
	/// </summary>
	public static class Head
	{
		public static string DataFolder { get; private set; }

		public static void Setup(ConsolePlatform platform, string dataFolder)
		{
			DataFolder = dataFolder;
			DependencyService.Register<IKeyService, KeyService>();
			DependencyService.Register<IGlobalization, Globalization>();
			DependencyService.Register<IGoogleAnalyticsService, Analytics>();
			DependencyService.Register<IMedia, Gallery>();
			DependencyService.Register<IMediaDownloader, MediaDownloader>();

			// Custom renderers
			ConsolePlatform.RegisterChildren<PageViewContainer>(v => v.Content == null ? new Element[0] : new Element[] { v.Content });
			// A tap on an NControlView is simulated as a single touch that begins and ends at
			// point (1, 1).
			ConsolePlatform.RegisterTap<NControlView>(v =>
			{
				var touch = new[] { new NGraphics.Point(1, 1) };
				v.TouchesBegan(touch);
				v.TouchesEnded(touch);
			});
			// The sign-in service's button: `signin N FIRST LAST EMAIL` stands in for its login dialog
			ConsolePlatform.RegisterTap<GoogleLoginView>(v => { throw new ArgumentException("sign in with: signin N FIRST LAST EMAIL"); }, "signin");
			// Shown as text: "qr: " followed by the code's value.
			ConsolePlatform.RegisterShow<ZXingBarcodeImageView>(v => "qr: " + v.BarcodeValue);

			platform.AddCommand("signin", rest =>
			{
				// Splitting on spaces drops empty entries, so extra spaces are harmless. A name or
				// email that contains a space makes more than four words and is rejected.
				var words = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				if (words.Length != 4) throw new ArgumentException("usage: signin N|TEXT FIRST LAST EMAIL");
				// The first word is resolved by the platform to an element, and anything but a
				// GoogleLoginView is refused.
				var view = platform.Resolve(words[0]) as GoogleLoginView;
				if (view == null) throw new ArgumentException("no sign-in button: " + words[0]);
				// LoggedIn is a delegate that stays null until something assigns it, and it
				// receives first name, last name and email.
				if (view.LoggedIn == null) throw new ArgumentException("the sign-in button is not ready");
				view.LoggedIn(words[1], words[2], words[3]);
			});
			// The camera: the code is seen by the visible scanner
			platform.AddCommand("scan", rest =>
			{
				// Only the first visible scanner whose IsScanning is true gets the code. The rest
				// of the line, trimmed, becomes a QR result.
				var scanner = platform.VisibleElements().OfType<ZXingScannerView>().FirstOrDefault(s => s.IsScanning);
				if (scanner == null) throw new ArgumentException("no scanner is scanning");
				scanner.RaiseScanResult(new ZXing.Result(rest.Trim(), null, null, ZXing.BarcodeFormat.QR_CODE));
			});
			platform.AddCommand("pick", rest =>
			{
				// Gallery.Pick completes the pending PickMediasAsync call. A non-null return is
				// error text, for example when no pick is pending.
				var error = Gallery.Pick(rest);
				if (error != null) throw new ArgumentException(error);
			});
		}
	}
}

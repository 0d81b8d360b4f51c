/*
 * Runs the Xamarin.Forms app's startup. With stored credentials it shows a loading page and starts
 * initialization at once; otherwise it plays an intro video splash whose start and finish events
 * drive the same initialization. InitApplication and the splash handlers coordinate through the
 * isSplashFinished, isInitStarted and isInitFinished flags. Initialization builds the pages, then
 * picks the welcome page, the logged-in main page or the guest main page, waits for the splash to
 * end, swaps MainPage and shows any stored login error. The class also offers a modal blocking
 * loading indicator that closes itself after 15 seconds, and an iOS background picker based on
 * screen size.
 */
using System;
using System.Net;

using Xamarin.Forms;
using System.Threading.Tasks;
using System.Threading;
using WelveRel.UIForms.Pages;
using WelveRel.UIForms.Views;
using Octane.Xam.VideoPlayer;
using WelveRel.Resources;

namespace WelveRel
{
	public partial class App : Application
	{
		/// <summary>
		/// Only the presence of this key in Application.Properties is checked, never its stored
		/// value.
		/// </summary>
		private const string DO_SHOW_WELCOME_KEY = "SHOW_WELCOME";

		private LoadingPageDummy loadingPage;
		private MainPage tabPage = null;
		/// <summary>
		/// True when no splash is shown or after the splash finishes; InitApplication skips its
		/// delays and stops waiting once it is set.
		/// </summary>
		private bool isSplashFinished = false;
		private bool isInitFinished = false;
		/// <summary>
		/// Lets the splash-finished handler avoid starting a second initialization when the start
		/// event already began one.
		/// </summary>
		private bool isInitStarted = false;
		/// <summary>
		/// An alert is shown after startup only when both the title and the text are non-null.
		/// </summary>
		private string loginErrorTitle = null;
		private string loginErrorText = null;
		/// <summary>
		/// Holds the timeout source of the most recent blocking indicator, so hiding it can tell
		/// whether the timeout already closed the modal.
		/// </summary>
		private CancellationTokenSource cts = null;

		/// <summary>
		/// Created lazily, but InitApplication assigns a fresh instance to the field, so after
		/// initialization this returns that one.
		/// </summary>
		protected MainPage TabPage {
			get {
				if (tabPage == null) {
					tabPage = new MainPage();
				}
				return tabPage;
			}
		}

		public App()
		{
			InitializeComponent();
			// Runs before OnStart, which already queries stored credentials through the facade.
			BusinessFacade.Instance.Initialize(DependencyService.Get<WelveRel.BusinessLogic.Security.IKeyService>(), false);
		}

		protected override void OnStart()
		{
			// Any exception while building the splash falls back to the loading-page start without
			// video.
			try
			{
				// if credentials are present, start without video
				if (BusinessFacade.Instance.GetCredentials() != null)
				{
					StartWithoutVideo();
				}
				else
				{
					isSplashFinished = false;
					SplashScreenPage splashScreenPage = new SplashScreenPage(VideoSource.FromResource("introsplash.mp4"));
					splashScreenPage.ForceLayout();
					// The started event runs initialization behind the video; the finished event
					// either lets initialization swap pages or shows the loading page.
					splashScreenPage.SplashAnimationStarted += Splash_SplashAnimationStarted;
					splashScreenPage.SplashAnimationFinished += Splash_SplashAnimationFinished;
					MainPage = splashScreenPage;
				}
			}
			catch
			{
				StartWithoutVideo();
			}

			DependencyService.Get<IGoogleAnalyticsService>().TrackEvent("App", "App Start");
		}

		private void StartWithoutVideo()
		{
			isSplashFinished = true;
			loadingPage = new LoadingPageDummy();
			MainPage = loadingPage;

#pragma warning disable 4014
			InitApplication();
#pragma warning restore 4014
		}

		protected override void OnSleep()
		{
		}

		protected override void OnResume()
		{
			DependencyService.Get<IGoogleAnalyticsService>().TrackEvent("App", "App Resume");
		}

		private void Splash_SplashAnimationStarted(SplashScreenPage splashScreenPage)
		{
			if (splashScreenPage != null)
			{
				// Unsubscribing makes each handler fire once, so initialization is not started
				// again by the same page.
				splashScreenPage.SplashAnimationStarted -= Splash_SplashAnimationStarted;
			}

#pragma warning disable 4014
			InitApplication();
#pragma warning restore 4014
		}

		private void Splash_SplashAnimationFinished(SplashScreenPage splashScreenPage)
		{
			if (splashScreenPage != null)
			{
				splashScreenPage.SplashAnimationFinished -= Splash_SplashAnimationFinished;
			}

			// If initialization is still running, the loading page replaces the ended video until
			// InitApplication's polling loop sees isSplashFinished.
			if (!isInitFinished)
			{
                // Show dummy loading page until init is complete
                MainPage = loadingPage ?? (loadingPage = new LoadingPageDummy());
                // Covers the case where the start event never fired, so initialization would
                // otherwise never run.
                if (!isInitStarted)
				{
#pragma warning disable 4014
                    InitApplication();
#pragma warning restore 4014
                }
			}

			isSplashFinished = true;
		}

		/// <summary>
		/// This method describes the initialization process after the splash screen animation has started or finished or when the splash screen is not shown.
		/// The initialization routine consists of showing the welcome page on first usage or restoring the last login with stored credentials.
		/// </summary>
		protected async Task InitApplication()
		{
			isInitStarted = true;
			isInitFinished = false;
			loginErrorTitle = null;
			loginErrorText = null;

			// Each of the three delays applies only while the splash is still playing, adding up
			// to 1500 ms. Without a splash all three are skipped.
			await DelayHelper(500, !isSplashFinished);

			// construct the main page and a dummy loading page
			tabPage = new MainPage();
			// Replaces the field, so the modal loading indicator later pushes this instance rather
			// than one shown during the splash.
			loadingPage = new LoadingPageDummy();

			await DelayHelper(500, !isSplashFinished);

			loadingPage.ForceLayout();

			await DelayHelper(500, !isSplashFinished);

			bool showWelcome = await GetShowWelcome();

			Page pageToShowAfterSplash;

			if (showWelcome)
			{
				// a) show welcome page if neccessary
				pageToShowAfterSplash = GetWelcomePage();
				// The welcome path does not attempt a login, so there is no error to report.
				loginErrorTitle = null;
				loginErrorText = null;
			}
			else
			{
				// b) try to restore last login, show player when successful
				bool loggedIn = await TryRestoreLogin();

				if (loggedIn)
				{
					SetupMainPage(true, TabBarView.TabId.WelveRel);
					pageToShowAfterSplash = TabPage;
					loginErrorTitle = null;
					loginErrorText = null;
				}
				else
				{
					// c) otherwise, show player in guest mode and eventual login error
					SetupMainPage(false, TabBarView.TabId.WelveRel);
					pageToShowAfterSplash = TabPage;
				}
			}

			// Set before waiting, so a splash ending now does not swap in the loading page.
			isInitFinished = true;

			// This loop is to keep the loading page/splash screen open while we wait for the user to close the splash screen
			while (!isSplashFinished)
			{
				// Polls every 200 ms; MainPage is only replaced once the splash has ended.
				await Task.Delay(200);
			}

			pageToShowAfterSplash.ForceLayout();
			MainPage = pageToShowAfterSplash;

			if (loginErrorTitle != null && loginErrorText != null)
			{
				await MainPage.DisplayAlert(loginErrorTitle, loginErrorText, AppTextResources.MISC_OK);
			}
		}

		protected Page GetWelcomePage()
		{
			// Every button builds the tabs in guest mode. Guest opens the WelveRel tab, while
			// register and login open the Account tab.
			return new Welcome
			{
				GuestButtonAction = delegate
				{
					SetupMainPage(false, TabBarView.TabId.WelveRel);
					MainPage = TabPage;
				},
				RegisterButtonAction = delegate
					{
						SetupMainPage(false, TabBarView.TabId.Account);
						MainPage = TabPage;
					},
				LoginButtonAction = delegate
					{
						SetupMainPage(false, TabBarView.TabId.Account);
						MainPage = TabPage;
					}
			};
		}

		/// <summary>
		/// Returns true only on the first run without stored credentials. The key is written on
		/// every call, so every later call returns false.
		/// </summary>
		protected async Task<bool> GetShowWelcome()
		{
			bool doShowWelcome = true;

			// show welcome message only on first usage...
			if (Current.Properties.ContainsKey(DO_SHOW_WELCOME_KEY))
			{
				doShowWelcome = false;
			}

			// ...and not when credentials are stored
			if (doShowWelcome && BusinessFacade.Instance.GetCredentials() != null)
			{
				doShowWelcome = false;
			}

			Current.Properties[DO_SHOW_WELCOME_KEY] = false;
			await Current.SavePropertiesAsync();
			return doShowWelcome;
		}

		// Builds the tabs in the bottom of the main window
		protected void SetupMainPage(bool showAsLoggedIn, TabBarView.TabId tab)
		{
			TabPage.BuildTabsContent(showAsLoggedIn, tab);
		}

		/// <summary>
		/// A valid token counts as logged in without any network call. Otherwise it logs in with
		/// the stored email and password. WebException or TimeoutException keeps the credentials
		/// and sets a no-network message. Any other exception logs out and sets an invalid-login
		/// message. A false result from Login sets no message.
		/// </summary>
		protected async Task<bool> TryRestoreLogin()
		{
			var credentials = BusinessFacade.Instance.GetCredentials();
			if (credentials != null)
			{
				if (BusinessFacade.Instance.HasValidToken())
				{
					return true;
				}
				else
				{
					try
					{
						return await BusinessFacade.Instance.Login(credentials.Email, credentials.Password);
					}
					catch (Exception ex)
					{
						if (ex is WebException || ex is TimeoutException)
						{
							// some network error, don't remove user data then
							loginErrorTitle = AppTextResources.MISC_NONET_ERROR_TITLE;
							loginErrorText = AppTextResources.MISC_NONET_ERROR_TEXT;
							return false;
						}

						BusinessFacade.Instance.Logout();
						loginErrorTitle = AppTextResources.LOGIN_INVALID_ERROR_TITLE;
						loginErrorText = AppTextResources.LOGIN_INVALID_ERROR_TEXT;
						return false;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Awaits only when needDelay is true; otherwise it completes immediately.
		/// </summary>
		public async Task DelayHelper(int millisecondsDelay, bool needDelay)
		{
			if (needDelay)
			{
				await Task.Delay(millisecondsDelay);
			}
		}

		/// <summary>
		/// Showing pushes loadingPage modally and starts a 15 second timer that pops it unless
		/// hiding has cancelled the source first. Hiding pops the modal only if the timer has not
		/// already done so.
		/// </summary>
		public async Task SetGlobalBlockingLoadingIndicator(bool isLoading)
		{
			if (isLoading)
			{
				if (MainPage.Navigation != null)
				{
                    await MainPage.Navigation.PushModalAsync(loadingPage, false);
					// The local timeout keeps this call's source even if a later call replaces
					// cts.
					var timeout = cts = new CancellationTokenSource();
#pragma warning disable 4014
                    Task.Run(async () =>
					{
						await Task.Delay(15000);
						// Checked only after the full delay, so hiding earlier prevents a second
						// pop.
						if (!timeout.Token.IsCancellationRequested)
						{
							// Cancelling its own source makes a later hide call see
							// IsCancellationRequested and skip popping again.
							timeout.Cancel();
							Device.BeginInvokeOnMainThread(async () => await MainPage.Navigation.PopModalAsync(false));
						}
					}, cts.Token);
#pragma warning restore 4014
				}
			}
			else
			{
				if (MainPage.Navigation != null && (cts == null || !cts.IsCancellationRequested))
				{
					if (cts != null)
					{
						cts.Cancel();
					}
					Device.BeginInvokeOnMainThread(() => MainPage.Navigation.PopModalAsync(false));
				}
			}
		}

		/// <summary>
		/// Only affects iOS, choosing images by width. For example, 414 or wider picks the 6plus
		/// pair, 375 the 6 pair, 320x568 the 5 pair and 320x480 the 4 pair. Below 320 the defaults
		/// stay. The cut image replaces BackgroundImage in DefaultPageStyle, and the full image
		/// replaces Source in VideoOverlayImage, changing these shared styles in place.
		/// </summary>
		public static void SetScreenSize(int screenWidth, int screenHeight)
		{
			if (Device.RuntimePlatform == Device.iOS)
			{
				string backgroundFilename = "backgroundiphone5.png";
				string backgroundFilenameCut = "backgroundiphone5.png";

				// Test for iphone 6+, iphone 6, iphone5 and iphone4
				if (screenWidth >= 414)
				{
					backgroundFilename = "backgroundiphone6plus.png";
					backgroundFilenameCut = "backgroundiphone6pluscut.png";
				}
				else if (screenWidth >= 375)
				{
					backgroundFilename = "backgroundiphone6.png";
					backgroundFilenameCut = "backgroundiphone6cut.png";
				}
				else if (screenWidth >= 320 && screenHeight >= 568)
				{
					backgroundFilename = "backgroundiphone5.png";
					backgroundFilenameCut = "backgroundiphone5cut.png";
				}
				else if (screenWidth >= 320)
				{
					backgroundFilename = "backgroundiphone4.png";
					backgroundFilenameCut = "backgroundiphone4cut.png";
				}

				// Set data from analysis in resource dictionary
				if (Application.Current.Resources.ContainsKey("DefaultPageStyle"))
				{
					foreach (var item in (Application.Current.Resources["DefaultPageStyle"] as Style).Setters)
					{
						if (item.Property.PropertyName == "BackgroundImage")
						{
							item.Value = backgroundFilenameCut;
						}
					}
				}

				if (Application.Current.Resources.ContainsKey("VideoOverlayImage"))
				{
					foreach (var item in (Application.Current.Resources["VideoOverlayImage"] as Style).Setters)
					{
						if (item.Property.PropertyName == "Source")
						{
							item.Value = ImageSource.FromFile(backgroundFilename);
						}
					}
				}
			}
		}
	}
}

/*
 * Plays a streamed video in a modal page. A loading indicator shows while the player is preparing
 * or buffering and hides once playback starts. A failed stream shows one alert, then closes the
 * modal and selects the tab given at construction. Leaving the page pauses playback, and each
 * layout pass keeps the player height at 16:9 of its width.
 */
namespace WelveRel.UIForms.Pages
{
	using Octane.Xam.VideoPlayer;
	using Octane.Xam.VideoPlayer.Events;
	using System;
	using WelveRel.Resources;
	using static WelveRel.UIForms.Views.TabBarView;
	using Xamarin.Forms;
	using Xamarin.Forms.Xaml;

	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class VideoPlayerPage : ContentPage
	{
		bool _IsLoading = false;
		/// <summary>
		/// Set once the failure alert is shown, so repeated Failed events give a single alert. It
		/// is cleared when the player buffers or prepares again, so a later failure alerts anew.
		/// </summary>
		bool _FailedShown = false;
		TabId BackMediaTabId;

		public bool IsLoading
		{
			get
			{
				return this._IsLoading;
			}
			set
			{
				this._IsLoading = value;
				OnPropertyChanged ("IsLoading");
			}
		}

		public VideoPlayerPage (Uri streamingURI, TabId backMediaTabId)
		{
			InitializeComponent ();

			BindingContext = this;
			BackMediaTabId = backMediaTabId;

			videoPlayer.Source = VideoSource.FromUri (streamingURI);
			videoPlayer.PlayerStateChanged += StateChanged;
			videoPlayer.Playing += StreamPlaying;

			var tapGestureRecognizer = new TapGestureRecognizer ();
			tapGestureRecognizer.Tapped +=  (sender, e) => Back();
			customBackButton.GestureRecognizers.Add (tapGestureRecognizer);

			videoPlayer.Failed += StreamFailed;

			// Assigns the field directly, so no IsLoading change notification is raised here.
			this._IsLoading = true;

			this.LoadingIndicator.IsVisible = true;
		}

		void StreamPlaying (object sender, VideoPlayerEventArgs e)
		{
			this.LoadingIndicator.IsVisible = false;
		}

		void StateChanged (object sender, Octane.Xam.VideoPlayer.Events.VideoPlayerStateChangedEventArgs e)
		{
			if (videoPlayer.State == Constants.PlayerState.BUFFERING || videoPlayer.State == Constants.PlayerState.PREPARING)
			{
				this.LoadingIndicator.IsVisible = true;

				this._FailedShown = false;
			}
		}

		async void StreamFailed (object sender, VideoPlayerErrorEventArgs e)
		{
			if (this._FailedShown == false)
			{
				this._FailedShown = true;

				await DisplayAlert (AppTextResources.VIEDO_STREAM_ERROR_TITLE, AppTextResources.VIEDO_STREAM_ERROR, AppTextResources.MISC_OK);

				this.Back ();
			}
		}

		void OnPlayerCompleted (object sender, EventArgs ea)
		{
			Navigation.PopAsync ();
		}

		protected override void OnAppearing ()
		{
			base.OnAppearing ();

			DependencyService.Get<IGoogleAnalyticsService> ().TrackPageOpen ("Media Video");

			if (Device.RuntimePlatform == Device.iOS)
			{
				// For some reason the iOS video player requires you to press play to initiate it, so do that.
				videoPlayer.Play ();
			}
		}

		protected override void OnDisappearing ()
		{
			base.OnDisappearing ();

			if (videoPlayer.State == Constants.PlayerState.PLAYING)
				videoPlayer.Pause ();
		}

		protected override void OnSizeAllocated (double width, double height)
		{
			base.OnSizeAllocated (width, height);
			this.UpdateVideoSize ();
		}

		void UpdateVideoSize ()
		{
			double width = this.videoPlayer.Width;

			// Width is negative before the first layout pass, so the requested width is used
			// instead.
			if (this.videoPlayer.Width < 0)
			{
				width = this.videoPlayer.WidthRequest;
			}

			// Keeps a 16:9 ratio; for example, a width of 320 gives a height of 180.
			this.videoPlayer.HeightRequest = width * 9.0 / 16.0;
		}

		void Back ()
		{
			// Closes this modal page, then has the main page switch to the tab stored at
			// construction.
			Application.Current.MainPage.Navigation.PopModalAsync ();
			(Application.Current.MainPage as MainPage).TabBarView_TabPressed (this, this.BackMediaTabId);
		}
	}
}

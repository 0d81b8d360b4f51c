/*
 * Plays a splash video behind a fade overlay and raises events when it starts and when the splash
 * ends. The constructor picks one of two players by platform, subscribes to its events and removes
 * the other player from the layout. On appearing, a watchdog delay and the fade animation run side
 * by side. Video completion, video failure or the watchdog sets isVideoCompleted, which the
 * animation polls before fading back in and raising SplashAnimationFinished.
 * SplashAnimationStarted is raised at most once, on the first Playing or Failed event.
 */
using System;
using System.Threading.Tasks;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Octane.Xam.VideoPlayer.Events;
using Octane.Xam.VideoPlayer;

namespace WelveRel.UIForms.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SplashScreenPage : ContentPage
    {
        public SplashScreenPage(VideoSource source)
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception)
            {
            }
            BindingContext = this;

            if (Device.RuntimePlatform == Device.iOS)
            {
                iosVideoPlayer.Playing += VideoPlayer_Playing;
                iosVideoPlayer.Failed += VideoPlayer_Failed;
                iosVideoPlayer.Completed += VideoPlayer_Completed;
                // Only the player for the current platform stays in MainLayout.
                MainLayout.Children.Remove(videoPlayer);
            }
            else
            {
                videoPlayer.Source = source;
				videoPlayer.DisplayControls = false;

                videoPlayer.Playing += VideoPlayer_Playing;
				videoPlayer.Failed += VideoPlayer_Failed;
				videoPlayer.Completed += VideoPlayer_Completed;
				MainLayout.Children.Remove(iosVideoPlayer);
            }
        }

        /// <summary>
        /// Watchdog timeout that bounds the splash. Both tasks start on appearing, so the finish
        /// comes about 6000 ms later, plus up to 100 ms of polling and the 250 ms fade-in, even if
        /// the player never completes.
        /// </summary>
        protected const int VideoLengthMs = 6000;

        /// <summary>
        /// Keeps SplashAnimationStarted to one raise, even if Playing fires again or Failed follows
        /// it.
        /// </summary>
        protected bool hasStartedWasSent = false;
        protected bool isVideoCompleted = false;

        protected override void OnAppearing()
        {
            base.OnAppearing();

            Watchdog_Completed(VideoLengthMs);

            DoSplashAnimation();
        }

		void VideoPlayer_Playing(object sender, VideoPlayerEventArgs e)
		{
            SendHasStartedOneTime();
		}

		void VideoPlayer_Failed(object sender, VideoPlayerErrorEventArgs e)
		{
            SendHasStartedOneTime();
            // A failed video counts as finished, so the splash need not wait for the watchdog.
            isVideoCompleted = true;
		}

        private void SendHasStartedOneTime()
        {
            if (hasStartedWasSent == false)
            {
                hasStartedWasSent = true;

                if (SplashAnimationStarted != null)
                {
                    this.SplashAnimationStarted(this);
                }
            }
        }

		void VideoPlayer_Completed(object sender, VideoPlayerEventArgs e)
		{
            isVideoCompleted = true;
		}

        public delegate void VideoSplashEventHandler(SplashScreenPage splashScreenPage);
        public event VideoSplashEventHandler SplashAnimationStarted;
        public event VideoSplashEventHandler SplashAnimationFinished;

        /// <summary>
        /// The caller does not await this. After the delay it marks the video done whatever state
        /// the player is in.
        /// </summary>
        private async void Watchdog_Completed(int watchdogTimeout)
        {
            await Task.Delay(watchdogTimeout);

            isVideoCompleted = true;
        }

        private async void DoSplashAnimation()
        {
            // The overlay stays up for half a second, then fades out over 250 ms to reveal the
            // video.
            await Task.Delay(500);
            await VideoFadeOverlay.FadeTo(0, 250, Easing.Linear);

            // Wait until video done to fade back in
            while (isVideoCompleted == false)
            {
                // Polls every 100 ms, so the fade-in starts up to 100 ms after the flag is set.
                await Task.Delay(100);
            }
            await VideoFadeOverlay.FadeTo(1, 250, Easing.Linear);

            if (SplashAnimationFinished != null)
                SplashAnimationFinished(this);
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            UpdateVideoSize();
        }

        private void UpdateVideoSize()
        {
            double updatedVideoWidth = videoPlayer.Width;

            // A negative Width means no layout has happened yet, so the requested width is used
            // instead.
            if (videoPlayer.Width < 0)
            {
                updatedVideoWidth = videoPlayer.WidthRequest;
            }

            // Height is width times 16/9, so a player 360 wide is given a height of 640.
            videoPlayer.HeightRequest = updatedVideoWidth * 16.0 / 9.0;
        }
    }
}

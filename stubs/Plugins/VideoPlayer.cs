// Stand-in for Octane.Xam.VideoPlayer: a player device that reports `video <source>`, plays URIs and fails on resources (the app ships none).
using System;
using Xamarin.Forms;
using Xamarin.Forms.Platform;
using Octane.Xam.VideoPlayer.Events;

namespace Octane.Xam.VideoPlayer
{
    public static class Constants
    {
        public enum PlayerState { IDLE, PREPARING, PLAYING, PAUSED, BUFFERING, ERROR }
    }

    public class VideoSource
    {
        readonly string _source;
        internal bool IsResource { get; private set; }

        VideoSource(string source, bool resource) { _source = source; IsResource = resource; }

        public static VideoSource FromUri(Uri uri) { return new VideoSource(uri.ToString(), false); }
        public static VideoSource FromResource(string resource) { return new VideoSource(resource, true); }

        public override string ToString() { return _source; }
    }

    public class VideoPlayer : View
    {
        public static readonly BindableProperty SourceProperty = BindableProperty.Create("Source", typeof(VideoSource), typeof(VideoPlayer), null, propertyChanged: SourceChanged);

        public VideoSource Source
        {
            get { return (VideoSource)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        public bool AutoPlay { get; set; }
        public bool DisplayControls { get; set; }
        public Constants.PlayerState State { get; private set; }

        public event EventHandler<VideoPlayerStateChangedEventArgs> PlayerStateChanged;
        public event EventHandler<VideoPlayerEventArgs> Playing;
        public event EventHandler<VideoPlayerEventArgs> Completed;
        public event EventHandler<VideoPlayerErrorEventArgs> Failed;

        // Posted, so that handlers subscribed right after setting Source still get the events.
        static void SourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var player = (VideoPlayer)bindable;
            var source = newValue as VideoSource;
            if (source == null) return;
            Device.BeginInvokeOnMainThread(() =>
            {
                DeviceRequests.Report("video " + source);
                // Resource sources always fail in this stub, whereas the library plays an embedded
                // video resource.
                if (source.IsResource)
                {
                    player.SetState(Constants.PlayerState.ERROR);
                    if (player.Failed != null) player.Failed(player, new VideoPlayerErrorEventArgs());
                    return;
                }
                player.SetState(Constants.PlayerState.PREPARING);
                // Playback starts here whatever AutoPlay says, and no video really runs, so
                // Completed is never raised, unlike the library.
                player.Play();
            });
        }

        public void Play()
        {
            SetState(Constants.PlayerState.PLAYING);
            if (Playing != null) Playing(this, new VideoPlayerEventArgs());
        }

        public void Pause()
        {
            SetState(Constants.PlayerState.PAUSED);
        }

        void SetState(Constants.PlayerState state)
        {
            State = state;
            if (PlayerStateChanged != null) PlayerStateChanged(this, new VideoPlayerStateChangedEventArgs());
        }
    }
}

namespace Octane.Xam.VideoPlayer.Events
{
    public class VideoPlayerEventArgs : EventArgs { }

    public class VideoPlayerErrorEventArgs : VideoPlayerEventArgs
    {
    }

    public class VideoPlayerStateChangedEventArgs : VideoPlayerEventArgs
    {
    }
}

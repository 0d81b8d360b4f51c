/*
 * Defines a view that re-raises failure, completion and playback events from a video player to its
 * subscribers, with itself as sender.
 */
using System;

using Xamarin.Forms;
using Octane.Xam.VideoPlayer.Events;

namespace WelveRel.UIForms.Views
{
    public class BFVideoPlayer : View
    {
        public event EventHandler<VideoPlayerErrorEventArgs> Failed;
        public event EventHandler<VideoPlayerEventArgs> Completed;
        public event EventHandler<VideoPlayerEventArgs> Playing;

        public void OnFailed(VideoPlayerErrorEventArgs e)
        {
            // Raising is skipped when no handler is attached.
            if (Failed != null)
            {
                Failed(this, e);
            }
        }

        /// <summary>
        /// The error-args type is accepted by Completed only because it derives from
        /// VideoPlayerEventArgs.
        /// </summary>
        public void OnCompleted(VideoPlayerErrorEventArgs e)
        {
            if (Completed != null)
            {
                Completed(this, e);
            }
        }
		public void OnPlaying(VideoPlayerErrorEventArgs e)
        {
            if (Playing != null)
            {
                Playing(this, e);
            }
        }

    }
}

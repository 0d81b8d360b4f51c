/*
 * Queues footage uploads and runs them one at a time through MediaLogic.UploadFootage, reporting
 * each result to the item's callback. A run counter ties each processing loop to the latest start,
 * so Cancel or a newer loop makes an older one stop after its current upload. Enqueuing starts a
 * loop only when none is active.
 */
using System;
using WelveRel.Network;
using System.Collections.Generic;
using WelveRel.BusinessData;
using System.IO;

namespace WelveRel.BusinessLogic.UploadQueue
{
    /// <summary>
    /// One pending upload; Callback receives null on success or the caught exception.
    /// </summary>
    public class UploadItem{
        public MediaData MediaData;
        public Stream UploadStream;
        public Stream ThumbnailStream;
        public Action<Exception> Callback;
    }


    public class UploadLogic
    {
        private bool _IsUploading;

        public bool IsUploading
        {
            get
            {
                return _IsUploading;
            }
        }

        /// <summary>
        /// Counts queued items plus the one in progress while uploading.
        /// </summary>
        public int CurrentUploads
        {
            get
            {
                if (IsUploading)
                {
                    return queue.Count + 1;
                }
                else
                {
                    return queue.Count;
                }
            }
        }


        private int TimeoutRetry;
        private int InvalidLoginRetry = 1;
        private BusinessFacade BusinessF;
        private IApiRequests NetworkF;
        private MediaLogic MediaLogic;

        private Queue<UploadItem> queue = new Queue<UploadItem>();
        /// <summary>
        /// Shared by all items: each UploadFootage call overwrites it, so queued items upload with
        /// the most recent token.
        /// </summary>
        private string LoginToken;
        /// <summary>
        /// Incremented when each loop starts; a loop continues only while its id is still the
        /// latest.
        /// </summary>
        private int Run;


        public UploadLogic(BusinessFacade businessF, IApiRequests networkF, MediaLogic mediaLogic, int timeoutRetry = 0, int invalidLoginRetry = 1)
        {
            BusinessF = businessF;
            NetworkF = networkF;
            TimeoutRetry = timeoutRetry;
            InvalidLoginRetry = invalidLoginRetry;
            this.MediaLogic = mediaLogic;
        }

        public void UploadFootage(string loginToken, MediaData mediaData, Stream fileStream, Stream thumbnailStream, Action<Exception> callback)
        {
            LoginToken = loginToken;

            UploadItem item = new UploadItem { MediaData = mediaData, UploadStream = fileStream, ThumbnailStream = thumbnailStream, Callback = callback };

            queue.Enqueue(item);

            // While a loop is active it picks the new item up from the queue, so only one loop
            // runs at a time.
            if (!IsUploading)
            {
                CheckEnqueue();
            }
        }


        /// <summary>
        /// async void, so callers cannot await it and learn of results only through the item
        /// callbacks. The loop ends when the queue empties, Cancel clears the flag, or a newer loop
        /// starts.
        /// </summary>
        private async void CheckEnqueue()
        {
            int run = ++Run;
            _IsUploading = true;

            while (IsUploading && run == Run && queue.Count > 0)
            {


                var item = queue.Dequeue();

                Exception error = null;

                try
                {
                    // The bool result is ignored: a failure that the standard evaluation lets
                    // through still gives the callback a null error.
                    await MediaLogic.UploadFootage(LoginToken, item.MediaData, item.UploadStream, item.ThumbnailStream);
                }
                catch (Exception exc)
                {
                    error = exc;
                }


                item.Callback(error);

            }

            // Only the latest loop clears the flag, so an older loop finishing does not mark a
            // newer one idle.
            if (run == Run)
                _IsUploading = false;

        }

        /// <summary>
        /// Drops pending items without calling their callbacks; an upload already in progress still
        /// finishes and reports, then its loop stops.
        /// </summary>
        public void Cancel()
        {
            _IsUploading = false;
            queue.Clear();

        }



    }
}

/*
 * Wraps media and feed requests, each sent through the facade's retry helper with the retry counts
 * given at construction. On OK a method returns the payload, filtered or reshaped where needed, or
 * true. Any other code goes to the facade's standard evaluation, and if that returns, the method
 * gives null or false. The three media-list methods fetch the same full list from the server and
 * differ only in the filter applied locally, so each call is a separate request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WelveRel.BusinessData;

using WelveRel.Network;

namespace WelveRel.BusinessLogic
{
	public class MediaLogic
	{
        private BusinessFacade BusinessF;
        private int TimeoutRetry;
        private int InvalidLoginRetry;


        private IApiRequests NetworkF;

        public MediaLogic(BusinessFacade businessF, IApiRequests networkF, int timeoutRetry = 0,int invalidLoginRetry = 1)
        {
            BusinessF = businessF;
            NetworkF = networkF;
            TimeoutRetry = timeoutRetry;
            InvalidLoginRetry = invalidLoginRetry;

        }


        public async Task<List<MediaData>> GetFullMediaList(string loginToken)
        {
			MediaResponse response = await BusinessF.RetryableNetworkCall(() => NetworkF.GetMediaList(loginToken), TimeoutRetry, InvalidLoginRetry);


            if (response.Code == ResponseCode.OK)
            {
                // Returns the server's list unfiltered, clips and footage together.
                return response.MediaList;

            }

            BusinessFacade.StandardResponseEvaluation(response, "GetMediaList Request");


            return null;

        }

        public async Task<List<MediaData>> GetClipsList(string loginToken)
        {
			MediaResponse response = await BusinessF.RetryableNetworkCall(() => NetworkF.GetMediaList(loginToken),TimeoutRetry,InvalidLoginRetry);


            if (response.Code == ResponseCode.OK)
            {
                // Keeps only items whose Source is Clip; the order of the server list is
                // preserved.
                return response.MediaList.Where(media => media.Source == MediaSource.Clip).ToList();

            }


            BusinessFacade.StandardResponseEvaluation(response, "GetMediaList Request");


            return null;

        }

        public async Task<List<MediaData>> GetFootageList(string loginToken)
        {
			MediaResponse response = await BusinessF.RetryableNetworkCall(() => NetworkF.GetMediaList(loginToken), TimeoutRetry, InvalidLoginRetry);


            if (response.Code == ResponseCode.OK)
            {

                // Keeps only items whose Source is Footage.
                return response.MediaList.Where(media => media.Source == MediaSource.Footage).ToList();

            };


			BusinessFacade.StandardResponseEvaluation(response, "GetMediaList Request");


            return null;

        }

        public async Task<bool> DeleteFootage(string loginToken, string mediaId)
        {
			ApiResponse response = await BusinessF.RetryableNetworkCall(() => NetworkF.DeleteFootage(loginToken, mediaId), TimeoutRetry, InvalidLoginRetry);
            


            // Only OK counts as success here; CREATED goes to the standard evaluation.
            if (response.Code == ResponseCode.OK)
            {

				return true;

            };

			BusinessFacade.StandardResponseEvaluation(response, "DeleteFootage Request");


            return false;

        }

		public async Task<bool> PublishClip(string loginToken, string mediaId)
		{
			ApiResponse response = await BusinessF.RetryableNetworkCall(() => NetworkF.PublishClip(loginToken, mediaId), TimeoutRetry, InvalidLoginRetry);



			if (response.Code == ResponseCode.OK)
			{

				return true;

			};

			BusinessFacade.StandardResponseEvaluation(response, "PublishClip Request");


			return false;

		}


        /// <summary>
        /// Returns only whether the upload got OK; the MediaResponse payload is discarded.
        /// </summary>
        public async Task<bool> UploadFootage(string loginToken, MediaData mediaData, System.IO.Stream fileStream, System.IO.Stream thumbnailStream)
        {
			MediaResponse response = await BusinessF.RetryableNetworkCall(() => NetworkF.UploadFootage(loginToken, mediaData, fileStream, thumbnailStream), TimeoutRetry, InvalidLoginRetry);



			if (response.Code == ResponseCode.OK)
			{

				return true;

			};

            BusinessFacade.StandardResponseEvaluation(response, "UploadFootage Request");


			return false;

        }


        public async Task<List<VHSEventData>> GetEventFeed(string language)
        {

			// Uses no login token; the feed is chosen by language alone.
			EventFeedResponse response = await BusinessF.RetryableNetworkCall(() => NetworkF.GetEventFeed(language), TimeoutRetry, InvalidLoginRetry);


            if (response.Code == ResponseCode.OK)
            {
                return response.Events;
            }


			BusinessFacade.StandardResponseEvaluation(response, "GetMediaList Request");


            return null;

        }

        public async Task<List<MediaData>> GetVHSBestOfFeed() {
			VHSVideoFeedResponse response = await BusinessF.RetryableNetworkCall(() => NetworkF.GetVHSBestOfFeed(), TimeoutRetry, InvalidLoginRetry);

            if (response.Code == ResponseCode.OK)
            {
                // Drops videos with a null or empty StreamURI, so every returned entry can be
                // streamed.
                return response.Videos.Where(v => !String.IsNullOrEmpty(v.StreamURI)).ToList();
            }


			BusinessFacade.StandardResponseEvaluation(response, "GetMediaList Request");


            return null;   


        }


		public async Task<List<RBFeedVideoData>> GetBrireRoMediaHouseVideoFeed() {
			RBVideoFeedResponse response = await BusinessF.RetryableNetworkCall(() => NetworkF.GetBrireRoMediaHouseVideoFeed(), TimeoutRetry, InvalidLoginRetry);


			if (response.Code == ResponseCode.OK) {
                List<RBFeedVideoData> list = new List<RBFeedVideoData>();
                // Flattens each feed item to its clip, keeping the response order.
                foreach (var item in response.items)
                {
                    list.Add(item.clip);
                }

                return list;
			}


			BusinessFacade.StandardResponseEvaluation(response, "Get BrireRo Media House Video Feed Request");


			return null;


		}

    }
}

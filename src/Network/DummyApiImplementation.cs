/*
 * Stands in for the backend by answering every request with canned data after a one-second delay,
 * ignoring all arguments. Each method builds a TaskCompletionSource, starts an async lambda
 * through Task.Factory.StartNew that waits a second and then sets the result, and returns the
 * source's task at once. Callers therefore see the same asynchronous shape as a real network call.
 * Requests that only need success share DummyBaseResponse, media requests share
 * DummyMediaInfoResponse, and the feeds build their own fixed lists. No state is kept between
 * calls, so each call gets fresh objects.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using Newtonsoft.Json;
using WelveRel.BusinessLogic;
using System.IO;
using Plugin.Share;
using WelveRel.BusinessData;

namespace WelveRel.Network
{
	internal class DummyApiImplementation : IApiRequests
	{
		#region Implementation of IApiRequests
        /// <summary>
        /// Returns a TicketResponse with personal ownership, typed as ApiResponse, whatever code is
        /// given.
        /// </summary>
        public Task<ApiResponse> AddTicket (string token, string ticketCode)
        {
            return DummyTicketResponse ();
        }

		public Task<ApiResponse> ChangePassword(string token, string email, string oldPassword, string newPassword)
		{
			return DummyBaseResponse();
		}

		public Task<TicketResponse> CheckTicketOwnership (string ticketCode)
        {
            return DummyTicketOwnerResponse ();
        }

		public Task<ApiResponse> CreateAccount(string firstName, string lastName, string email, string password, string language, string ticketCode)
		{
			return DummyBaseResponse();
		}

		public Task<UserInfoResponse> GetUserInfo(string token)
		{
			return DummyUserInfoResponse();
		}

		/// <summary>
		/// The AuthorisationUserInfo is created when the delay ends, and since expiresIn stays 0
		/// its TokenExpireTime equals that creation moment.
		/// </summary>
		public Task<AuthorisationResponse> LoginGetUserInfo(string email, string password)
		{
			var tcs = new TaskCompletionSource<AuthorisationResponse>();
			// StartNew with an async lambda finishes its own task at the first await, so
			// completion is signalled only through tcs; the returned tcs task is the one callers
			// must await.
			Task.Factory.StartNew(async () => {
				await Task.Delay(1000);
				tcs.SetResult(new AuthorisationResponse(){
					AuthUserInfo = new AuthorisationUserInfo()
				});
        	});
			return tcs.Task;
		}

		public Task<ApiResponse> RequestPasswordForgotten(string email)
		{
			return DummyBaseResponse();
		}

		public Task<ApiResponse> UpdateAccount (string token, string firstName, string lastName, string language)
		{
			return DummyBaseResponse();
		}

		public Task<MediaResponse> GetMediaList(string token){
			return DummyMediaInfoResponse ();
		}

		/// <summary>
		/// The streams and metadata are not read; the reply is the same four-item list that
		/// GetMediaList returns.
		/// </summary>
		public Task<MediaResponse> UploadFootage(string token, MediaData data, Stream fileStream, Stream thumbnailStream){
			return DummyMediaInfoResponse ();
		}

		public Task<ApiResponse> DeleteFootage(string token, string mediaId){
			return DummyBaseResponse ();
		}

		public Task<ApiResponse> PublishClip(string token, string mediaId){
			return DummyBaseResponse ();
		}
		#endregion

		public Task<EventFeedResponse> GetEventFeed(string language)
		{
            var tcs = new TaskCompletionSource<EventFeedResponse>();
            // Two VHSEventData objects, both built with the constructor taking true.
            Task.Factory.StartNew(async () => {
                await Task.Delay(1000);
                tcs.SetResult(new EventFeedResponse(){
                    Events = new List<VHSEventData>()
                                {
                                    new VHSEventData(true),
                                    new VHSEventData(true)
                                }
                });
            });
            return tcs.Task;
        }

        public Task<RBVideoFeedResponse> GetBrireRoMediaHouseVideoFeed()
		{
            var tcs = new TaskCompletionSource<RBVideoFeedResponse>();
            Task.Factory.StartNew(async () => {
                await Task.Delay(1000);
                // A single feed item wrapping one clip that has a title and a video link.
                tcs.SetResult(new RBVideoFeedResponse(){
                    items = new List<RBVideoFeedJSONItem>()
                                {
                                    new RBVideoFeedJSONItem()
                                    {
                                        clip = new RBFeedVideoData(){
                                            title = "dummy 1",
                                            deep_link_id = "http://www.youtube.com/watch?v=WL2l_Q1AR_Q"
                                        }
                                    }
                                }
				});
			});
			return tcs.Task;
		}

		public Task<VHSVideoFeedResponse> GetVHSBestOfFeed(){
			var tcs = new TaskCompletionSource<VHSVideoFeedResponse>();
			Task.Factory.StartNew(async () => {
				await Task.Delay(1000);
				// Two MediaData entries that share one stream link and differ only in title.
				tcs.SetResult(new VHSVideoFeedResponse(){
					Videos = new List<MediaData>()
								{
                                    new MediaData(){
                                            Title = "vhs dummy 1",
                                            StreamURI = "http://www.youtube.com/watch?v=WL2l_Q1AR_Q"
                                        },
                                    new MediaData(){
                                            Title = "vhs dummy 2",
                                            StreamURI = "http://www.youtube.com/watch?v=WL2l_Q1AR_Q"
                                        },
								}
				});
			});
			return tcs.Task;
		}

		/// <summary>
		/// Backs GetUserInfo with an empty UserInfo: its name fields are null and its Tickets array
		/// is empty.
		/// </summary>
		private Task<UserInfoResponse> DummyUserInfoResponse()
		{
			var tcs = new TaskCompletionSource<UserInfoResponse>();
			Task.Factory.StartNew(async () => {
				await Task.Delay(1000);
				tcs.SetResult(new UserInfoResponse(){
					UserInfoObject = new UserInfo()
				});
        	});
			return tcs.Task;
		}

		/// <summary>
		/// Answers every ownership check with the personal status.
		/// </summary>
		private Task<TicketResponse> DummyTicketOwnerResponse()
		{
			var tcs = new TaskCompletionSource<TicketResponse>();
			Task.Factory.StartNew(async () => {
				await Task.Delay(1000);
				tcs.SetResult(new TicketResponse(){
					TicketOwnershipStatus = TicketResponse.TicketAccountStatusEnum.personal
				});
        	});
			return tcs.Task;
		}

        /// <summary>
        /// Returns the subclass TicketResponse through an ApiResponse source, so callers who want
        /// the status must cast.
        /// </summary>
        private Task<ApiResponse> DummyTicketResponse()
		{
			var tcs = new TaskCompletionSource<ApiResponse>();
			Task.Factory.StartNew(async () => {
				await Task.Delay(1000);
                tcs.SetResult(new TicketResponse(){
                    TicketOwnershipStatus = TicketResponse.TicketAccountStatusEnum.personal
				});
        	});
			return tcs.Task;
		}

		/// <summary>
		/// Shared success reply for every write-style request; Code is set to OK explicitly
		/// although ApiResponse already defaults to it.
		/// </summary>
		private Task<ApiResponse> DummyBaseResponse()
		{
			var tcs = new TaskCompletionSource<ApiResponse>();
			Task.Factory.StartNew(async () => {
				await Task.Delay(1000);
                tcs.SetResult(new ApiResponse() { Code = ResponseCode.OK });
			});
			return tcs.Task;
		}

		/// <summary>
		/// Four entries with ids 1 to 4 and mixed content types: three marked Footage and one
		/// marked Clip, all with empty thumbnail URIs.
		/// </summary>
		private Task<MediaResponse> DummyMediaInfoResponse()
		{
            var tcs = new TaskCompletionSource<MediaResponse>();
			Task.Factory.StartNew(async () => {
				await Task.Delay(1000);
                tcs.SetResult(new MediaResponse() { 
                    MediaList = new List<MediaData>(){ 
                        new MediaData(){ Title = "footage 1", Id = "1", ContentType = "video/mp4", Source = MediaSource.Footage, ThumbURI = ""},
                        new MediaData(){ Title = "footage 2", Id = "2", ContentType = "image/jpeg", Source = MediaSource.Footage, ThumbURI = ""},
                        new MediaData(){ Title = "clip 1", Id = "3", ContentType = "image/png", Source = MediaSource.Footage, ThumbURI = ""},
                        new MediaData(){ Title = "clip 2", Id = "4", ContentType = "video/mp4", Source = MediaSource.Clip, ThumbURI = ""}
                    }
                });
			});
            return tcs.Task;
		}
	}
}

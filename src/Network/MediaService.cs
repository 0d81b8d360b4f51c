/*
 * Defines the reply type that carries a media list, and a thin helper whose methods each forward
 * the login token and arguments to the NetworkFacade singleton and await its reply unchanged.
 */
using System;
using System.Threading.Tasks;

namespace WelveRel.Network
{
	public class MediaResponse : ApiResponse
	{
		public System.Collections.Generic.List<BusinessData.MediaData> MediaList;
	}

	public class MediaHelper
	{
		public async Task<MediaResponse> GetMediaList(string loginToken){
			return await Network.NetworkFacade.Instance.GetMediaList (loginToken);
		}

		public async Task<ApiResponse> DeleteFootage(string loginToken, string mediaId){
			return await Network.NetworkFacade.Instance.DeleteFootage (loginToken, mediaId);
		}

		public async Task<ApiResponse> PublishClip(string loginToken, string mediaId){
			return await Network.NetworkFacade.Instance.PublishClip (loginToken, mediaId);
		}
	}
}

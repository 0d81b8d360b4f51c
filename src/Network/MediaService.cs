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
			MediaResponse feedResponse = await Network.NetworkFacade.Instance.GetMediaList (loginToken);
			return feedResponse;
		}

		public async Task<ApiResponse> DeleteFootage(string loginToken, string mediaId){
			ApiResponse feedResponse = await Network.NetworkFacade.Instance.DeleteFootage (loginToken, mediaId);
			return feedResponse;
		}

		public async Task<ApiResponse> PublishClip(string loginToken, string mediaId){
			ApiResponse feedResponse = await Network.NetworkFacade.Instance.PublishClip (loginToken, mediaId);
			return feedResponse;
		}
	}
}

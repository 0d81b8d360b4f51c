/*
 * Declares the backend calls, one awaitable request each, resolving to ApiResponse or a subtype
 * that carries the call's data. ApiImplementation sends the token parameter as a bearer header.
 * The ticket check, account creation, login, password reset and the three feeds take no token.
 */
using System.IO;
using System.Threading.Tasks;
using WelveRel.BusinessData;

namespace WelveRel.Network
{
	/// <summary>
	/// The requests of the WelveRel backend.
	/// </summary>
	public interface IApiRequests
	{
		Task<ApiResponse> AddTicket(string token, string ticketCode);
		Task<ApiResponse> ChangePassword(string token, string email, string oldPassword, string newPassword);
		Task<TicketResponse> CheckTicketOwnership(string ticketCode);
		Task<ApiResponse> CreateAccount(string firstName, string lastName, string email, string password, string language, string ticketCode);
		Task<UserInfoResponse> GetUserInfo(string token);
		Task<AuthorisationResponse> LoginGetUserInfo(string email, string password);
		Task<ApiResponse> RequestPasswordForgotten(string email);
		Task<ApiResponse> UpdateAccount(string token, string firstName, string lastName, string language);
		Task<MediaResponse> GetMediaList(string token);
		/// <summary>
		/// Both streams become parts of one multipart upload; ApiImplementation omits the thumbnail
		/// part when thumbnailStream is null.
		/// </summary>
		Task<MediaResponse> UploadFootage(string token, MediaData data, Stream fileStream, Stream thumbnailStream);
		Task<ApiResponse> DeleteFootage(string token, string mediaId);
		Task<ApiResponse> PublishClip(string token, string mediaId);
		Task<EventFeedResponse> GetEventFeed(string language);
		Task<RBVideoFeedResponse> GetBrireRoMediaHouseVideoFeed();
		Task<VHSVideoFeedResponse> GetVHSBestOfFeed();
	}
}

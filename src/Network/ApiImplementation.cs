/*
 * Turns each backend call into one HTTP request against a base URL taken from the WELVEREL_API
 * environment variable, and every reply into a typed ApiResponse. Each public method only chooses
 * the verb, path, bearer token and body, then hands them to the private Send. Send builds the
 * request, maps the HTTP status to a ResponseCode and reads the JSON reply into the response type.
 * An HttpRequestException or TaskCanceledException comes back as a response with NETWORK_FAILURE
 * instead of being thrown, so callers check Code rather than catching.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using WelveRel.BusinessData;
using WelveRel.BusinessLogic;

namespace WelveRel.Network
{
	/// <summary>
	/// The backend requests over HTTP: JSON to the base URL of the setting WELVEREL_API (default http://localhost:5080/).
	/// </summary>
	public class ApiImplementation : IApiRequests
	{
		/// <summary>
		/// One client is shared by every request of this instance; each request sets its own
		/// headers, so nothing is configured on the client itself.
		/// </summary>
		private readonly HttpClient client = new HttpClient();

		/// <summary>
		/// The base URL, read from the setting at each request.
		/// </summary>
		private static Uri BaseUri()
		{
			string baseUrl = System.Environment.GetEnvironmentVariable("WELVEREL_API");
			if (string.IsNullOrWhiteSpace(baseUrl)) {
				baseUrl = "http://localhost:5080/";
			}
			return new Uri(baseUrl.TrimEnd('/') + "/");
		}

		#region Implementation of IApiRequests
		public Task<ApiResponse> AddTicket(string token, string ticketCode)
		{
			// Send serializes the anonymous object to JSON with the property names as written,
			// e.g. {"Code":"ABC123"}.
			return Send<ApiResponse>(HttpMethod.Post, "api/tickets", token, new { Code = ticketCode });
		}

		public Task<ApiResponse> ChangePassword(string token, string email, string oldPassword, string newPassword)
		{
			return Send<ApiResponse>(HttpMethod.Post, "api/account/password", token, new { EMail = email, OldPassword = oldPassword, NewPassword = newPassword });
		}

		public Task<TicketResponse> CheckTicketOwnership(string ticketCode)
		{
			// Escaping keeps the code a single path segment: "A B/1" becomes "A%20B%2F1". A null
			// code gives an empty segment. No token is sent.
			return Send<TicketResponse>(HttpMethod.Get, "api/tickets/" + Uri.EscapeDataString(ticketCode ?? ""), null, null);
		}

		public Task<ApiResponse> CreateAccount(string firstName, string lastName, string email, string password, string language, string ticketCode)
		{
			return Send<ApiResponse>(HttpMethod.Post, "api/account", null, new {
				FirstName = firstName, LastName = lastName, EMail = email, Password = password, Language = language, TicketCode = ticketCode
			});
		}

		public Task<UserInfoResponse> GetUserInfo(string token)
		{
			return Send<UserInfoResponse>(HttpMethod.Get, "api/account", token, null);
		}

		public Task<AuthorisationResponse> LoginGetUserInfo(string email, string password)
		{
			return Send<AuthorisationResponse>(HttpMethod.Post, "api/login", null, new { EMail = email, Password = password });
		}

		public Task<ApiResponse> RequestPasswordForgotten(string email)
		{
			return Send<ApiResponse>(HttpMethod.Post, "api/account/password-reset", null, new { EMail = email });
		}

		public Task<ApiResponse> UpdateAccount(string token, string firstName, string lastName, string language)
		{
			return Send<ApiResponse>(HttpMethod.Put, "api/account", token, new { FirstName = firstName, LastName = lastName, Language = language });
		}

		public Task<MediaResponse> GetMediaList(string token)
		{
			return Send<MediaResponse>(HttpMethod.Get, "api/media", token, null);
		}

		public Task<MediaResponse> UploadFootage(string token, MediaData data, Stream fileStream, Stream thumbnailStream)
		{
			var form = new MultipartFormDataContent();
			form.Add(new StringContent(data.Title ?? ""), "Title");
			form.Add(new StringContent(data.ContentType ?? ""), "ContentType");
			// A null file stream sends an empty part instead of failing.
			var file = new StreamContent(fileStream ?? Stream.Null);
			MediaTypeHeaderValue fileType;
			// A content type that is null or does not parse leaves the file part without a
			// Content-Type header; the text field ContentType is still sent.
			if (MediaTypeHeaderValue.TryParse(data.ContentType, out fileType)) {
				file.Headers.ContentType = fileType;
			}
			// The part's file name is the title, or "file" when the title is empty.
			form.Add(file, "file", string.IsNullOrEmpty(data.Title) ? "file" : data.Title);
			if (thumbnailStream != null) {
				form.Add(new StreamContent(thumbnailStream), "thumbnail", "thumbnail");
			}
			// The form is already HttpContent, so Send passes it through as is instead of
			// serializing it as JSON.
			return Send<MediaResponse>(HttpMethod.Post, "api/media", token, form);
		}

		public Task<ApiResponse> DeleteFootage(string token, string mediaId)
		{
			return Send<ApiResponse>(HttpMethod.Delete, "api/media/" + Uri.EscapeDataString(mediaId ?? ""), token, null);
		}

		public Task<ApiResponse> PublishClip(string token, string mediaId)
		{
			return Send<ApiResponse>(HttpMethod.Post, "api/media/" + Uri.EscapeDataString(mediaId ?? "") + "/publish", token, null);
		}
		#endregion

		public Task<EventFeedResponse> GetEventFeed(string language)
		{
			// A null language still sends the parameter, as "language=".
			return Send<EventFeedResponse>(HttpMethod.Get, "api/events?language=" + Uri.EscapeDataString(language ?? ""), null, null);
		}

		public Task<RBVideoFeedResponse> GetBrireRoMediaHouseVideoFeed()
		{
			return Send<RBVideoFeedResponse>(HttpMethod.Get, "api/partner-videos", null, null);
		}

		public Task<VHSVideoFeedResponse> GetVHSBestOfFeed()
		{
			return Send<VHSVideoFeedResponse>(HttpMethod.Get, "api/bestof", null, null);
		}

		/// <summary>
		/// Sends a request (body: HttpContent as is, anything else as JSON) and reads the answer into T, with the HTTP status as ResponseCode.
		/// </summary>
		private async Task<T> Send<T>(HttpMethod method, string path, string token, object body) where T : ApiResponse, new()
		{
			int status;
			string text;
			try {
				// BaseUri is read anew for each request, so a changed environment variable takes
				// effect on the next call.
				var request = new HttpRequestMessage(method, new Uri(BaseUri(), path));
				if (body != null) {
					// Any body that is not HttpContent is sent as UTF-8 JSON.
					request.Content = body as HttpContent ?? new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
				}
				// A null or empty token sends no Authorization header.
				if (!string.IsNullOrEmpty(token)) {
					request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
				}
				// The status and body text are read before the reply is disposed.
				using (HttpResponseMessage reply = await client.SendAsync(request)) {
					status = (int)reply.StatusCode;
					text = await reply.Content.ReadAsStringAsync();
				}
			} catch (HttpRequestException) {
				return new T { Code = ResponseCode.NETWORK_FAILURE };
			} catch (TaskCanceledException) {
				// HttpClient also reports its timeout as TaskCanceledException, so a timed-out
				// request counts as a network failure.
				return new T { Code = ResponseCode.NETWORK_FAILURE };
			}

			// Examples: 201 gives CREATED, 204 gives OK, 401 gives UNAUTHORIZED, 404 gives
			// BAD_REQUEST, and 500 or any other status outside 2xx and 4xx gives INTERNAL_ERROR.
			ResponseCode code = status == 201 ? ResponseCode.CREATED
				: status >= 200 && status < 300 ? ResponseCode.OK
				: status == 401 ? ResponseCode.UNAUTHORIZED
				: status >= 400 && status < 500 ? ResponseCode.BAD_REQUEST
				: ResponseCode.INTERNAL_ERROR;

			T response;
			try {
				// An empty or whitespace body yields null, which is replaced by a blank T below. A
				// 204 reply therefore gives an empty T with Code OK.
				response = string.IsNullOrWhiteSpace(text) ? null : JsonConvert.DeserializeObject<T>(text);
			} catch (JsonException) {
				// On a success status, a body that cannot be parsed is a parsing failure. On an
				// error status, the raw text is kept as ErrorMessage instead.
				if (code == ResponseCode.OK || code == ResponseCode.CREATED) {
					return new T { Code = ResponseCode.RESPONSE_PARSING_FAILED };
				}
				response = new T { ErrorMessage = text };
			}
			response = response ?? new T();
			// Code always comes from the HTTP status and overwrites any Code field in the JSON.
			response.Code = code;
			// A 4xx reply whose body gave no error code is marked UNKNOWN_ERROR, so BAD_REQUEST
			// always carries an ErrorCode. Its message falls back to text such as "HTTP 404".
			if (code == ResponseCode.BAD_REQUEST && response.ErrorCode == BackendResponseException.BackendErrorCode.NO_ERROR) {
				response.ErrorCode = BackendResponseException.BackendErrorCode.UNKNOWN_ERROR;
				response.ErrorMessage = response.ErrorMessage ?? ("HTTP " + status);
			}
			return response;
		}
	}
}

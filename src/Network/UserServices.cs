/*
 * Plain data types for user accounts and backend replies. Every reply derives from ApiResponse,
 * which starts with Code set to OK. Subclasses add the payload for login, ticket checks and user
 * info.
 */
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using WelveRel.BusinessLogic;
using Plugin.Share;
using WelveRel.BusinessData;

namespace WelveRel.Network
{
	public class UserInfo
	{
		public string Language;
		public string FirstName;
		public string LastName;
		public string EMail;
		/// <summary>
		/// Starts as an empty array rather than null, so code reading Tickets can enumerate it
		/// without a null check.
		/// </summary>
		public Ticket[] Tickets = new Ticket[]{};
	}

    public class Ticket
    {
        public string Code;
        public string DateAdded;
    }

	public class ApiResponse
	{
		public BackendResponseException.BackendErrorCode ErrorCode;
		public string ErrorMessage {get; set;}
		public ResponseCode Code = ResponseCode.OK;
	}

	public class AuthorisationResponse : ApiResponse
	{
		public AuthorisationUserInfo AuthUserInfo;
	}

	public class TicketResponse : ApiResponse
	{
		public string status {get; set;}

		public enum TicketAccountStatusEnum
		{
			none,
			temporary,
			personal
		}

		public TicketAccountStatusEnum TicketOwnershipStatus;
	}

	public class UserInfoResponse : ApiResponse
	{
		public UserInfo UserInfoObject;
	}
}

using System;

namespace WelveRel.BusinessData
{
	/// <summary>
	/// The logged-in account: profile, credentials and the current login token.
	/// </summary>
	public class AccountData
	{
		public string FirstName { get; set; }
		public string LastName { get; set; }
		public string Email { get; set; }
		public string Password { get; set; }
		public string Language { get; set; }
		public string LoginToken { get; set; }
		public DateTime TokenExpiresAt { get; set; }
	}
}

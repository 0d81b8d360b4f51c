namespace WelveRel.BusinessData
{
	/// <summary>
	/// Login credentials.
	/// </summary>
	public class LoginData
	{
		public string Email { get; set; }
		public string Password { get; set; }
	}
}

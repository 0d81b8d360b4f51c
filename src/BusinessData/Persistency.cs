/*
 * Wraps the key service given at construction, with values keyed by the EmailKey and PasswordKey
 * names. With no key service, reads give null and writes give false, so callers need no null check
 * of their own.
 */
using WelveRel.BusinessLogic.Security;

namespace WelveRel.BusinessData
{
	/// <summary>
	/// Stores the account credentials in the device's key service.
	/// </summary>
	public class Persistency
	{
		public readonly string EmailKey = "WelveRel.Account.Email";
		public readonly string PasswordKey = "WelveRel.Account.Password";

		private readonly IKeyService keyService;

		public Persistency(IKeyService keyService)
		{
			this.keyService = keyService;
		}

		public string GetValue(string key)
		{
			return keyService == null ? null : keyService.GetValue(key);
		}

		public bool SetValue(string key, string value)
		{
			return keyService != null && keyService.SetValue(key, value);
		}
	}
}

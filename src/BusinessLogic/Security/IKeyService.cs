namespace WelveRel.BusinessLogic.Security
{
	/// <summary>
	/// Secure key/value storage of the device (keychain), implemented by the platform.
	/// </summary>
	public interface IKeyService
	{
		/// <summary>
		/// Reads what SetValue stored under the same key.
		/// </summary>
		string GetValue(string key);

		/// <summary>Stores the value; <c>null</c> removes the key.</summary>
		bool SetValue(string key, string value);
	}
}

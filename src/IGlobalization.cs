using System.Globalization;

namespace WelveRel
{
	/// <summary>
	/// The device's language settings, implemented by the platform.
	/// </summary>
	public interface IGlobalization
	{
		/// <summary>
		/// Returns the device culture; GlobalizationHelper uses only its two-letter language.
		/// </summary>
		CultureInfo GetCurrentCultureInfo();
	}
}

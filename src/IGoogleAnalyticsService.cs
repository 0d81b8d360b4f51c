namespace WelveRel
{
	/// <summary>
	/// Analytics of page openings and events, implemented by the platform.
	/// </summary>
	public interface IGoogleAnalyticsService
	{
		void TrackPageOpen(string pageName);

		/// <summary>
		/// Records an event by category and action, apart from page openings.
		/// </summary>
		void TrackEvent(string category, string action);
	}
}

using System;
using Newtonsoft.Json;

namespace WelveRel.BusinessData
{
	/// <summary>
	/// An event of the event feed.
	/// </summary>
	public class VHSEventData
	{
		public string title;
		public string location_vhs;

		[JsonProperty("image_url")]
		public Uri BackgroundImageUri;

		[JsonProperty("details_url")]
		public Uri EventDetailsUri;

		/// <param name="placeholder">fills in placeholder texts (used while no feed is loaded)</param>
		public VHSEventData(bool placeholder = false)
		{
			if (placeholder) {
				title = "Event";
				location_vhs = "WelveRel";
			}
		}
	}
}

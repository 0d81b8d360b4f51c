using System;
using Newtonsoft.Json;

namespace WelveRel.BusinessData
{
	/// <summary>
	/// A video of the BrireRo media house feed.
	/// </summary>
	public class RBFeedVideoData
	{
		public string title { get; set; }
		public string description { get; set; }
		public string thumbnail_art { get; set; }

		/// <summary>The partner's id of the video, or its full web link.</summary>
		public string deep_link_id { get; set; }

		[JsonIgnore]
		public Uri DirectLink {
			get { return Uri.IsWellFormedUriString(deep_link_id, UriKind.Absolute) ? new Uri(deep_link_id) : new Uri("https://www.brirero.example/video/" + Uri.EscapeDataString(deep_link_id ?? "")); }
		}
	}
}

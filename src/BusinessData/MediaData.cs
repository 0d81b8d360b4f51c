using System;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace WelveRel.BusinessData
{
	/// <summary>
	/// A media item of the backend: the user's footage or a clip of one of the user's tickets.
	/// </summary>
	public class MediaData
	{
		public string Id { get; set; }
		public string Title { get; set; }
		public string FileURI { get; set; }
		public string ThumbURI { get; set; }
		public string StreamURI { get; set; }
		public string WebViewURI { get; set; }
		public string DateAdded { get; set; }
		public bool Published { get; set; }
		public string ContentType { get; set; }
		public MediaSource Source { get; set; }

		[JsonIgnore]
		public ImageSource Thumbnail {
			get {
				Uri uri;
				return Uri.TryCreate(ThumbURI, UriKind.Absolute, out uri) ? ImageSource.FromUri(uri) : null;
			}
		}
	}
}

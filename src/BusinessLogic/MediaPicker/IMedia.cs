using System;
using System.IO;
using System.Threading.Tasks;

namespace WelveRel.BusinessLogic.MediaPicker
{
	/// <summary>
	/// The device's media gallery, implemented by the platform.
	/// </summary>
	public interface IMedia
	{
		/// <summary>Lets the user pick media files; an empty array when cancelled.</summary>
		Task<MediaFile[]> PickMediasAsync();
	}

	/// <summary>
	/// A picked media file and its thumbnail.
	/// </summary>
	public class MediaFile
	{
		private readonly Func<Stream> thumbnail;

		public MediaFile(string path, Func<Stream> thumbnail)
		{
			Path = path;
			this.thumbnail = thumbnail;
		}

		public string Path { get; private set; }

		public Stream GetStream()
		{
			return File.OpenRead(Path);
		}

		public Stream GetThumbnailStream()
		{
			return thumbnail();
		}
	}
}

using System;
using System.Threading.Tasks;

namespace WelveRel.BusinessLogic.MediaDownload
{
	/// <summary>
	/// Saves a media file to the device's gallery, implemented by the platform.
	/// </summary>
	public interface IMediaDownloader
	{
		/// <summary>Downloads the file; answers <c>null</c> on success, else the error.</summary>
		Task<Exception> DownloadVideo(Uri downloadUri, string headerText, string popupText, string buttonText);
	}
}

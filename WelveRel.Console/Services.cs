// The platform services of the phone head: keychain, globalization, analytics, gallery, media download
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using WelveRel.BusinessLogic.MediaDownload;
using WelveRel.BusinessLogic.MediaPicker;
using WelveRel.BusinessLogic.Security;

namespace WelveRel.Console
{
	// Stands in for the device keychain: a JSON file in the data folder
	public class KeyService : IKeyService
	{
		string File { get { return Path.Combine(Head.DataFolder, "keychain.json"); } }

		Dictionary<string, string> Load()
		{
			return System.IO.File.Exists(File)
				? JsonConvert.DeserializeObject<Dictionary<string, string>>(System.IO.File.ReadAllText(File)) ?? new Dictionary<string, string>()
				: new Dictionary<string, string>();
		}

		public string GetValue(string key)
		{
			string value;
			return Load().TryGetValue(key, out value) ? value : null;
		}

		public bool SetValue(string key, string value)
		{
			var values = Load();
			if (value == null) values.Remove(key); else values[key] = value;
			System.IO.File.WriteAllText(File, JsonConvert.SerializeObject(values));
			return true;
		}
	}

	// Stands in for the platform's globalization service
	public class Globalization : IGlobalization
	{
		public CultureInfo GetCurrentCultureInfo() { return CultureInfo.CurrentUICulture; }
	}

	// Stands in for the Google Analytics service: logs page and event names to stderr
	public class Analytics : IGoogleAnalyticsService
	{
		public void TrackPageOpen(string pageName) { System.Console.Error.WriteLine("analytics: page " + pageName); }
		public void TrackEvent(string category, string action) { System.Console.Error.WriteLine("analytics: event " + category + " " + action); }
	}

	// Stands in for the device's media gallery: `pick PATH...` answers the pending pick, `pick` alone cancels
	public class Gallery : IMedia
	{
		static TaskCompletionSource<MediaFile[]> pending;

		// A 1x1 PNG: the thumbnail of a video
		static readonly byte[] BlankPng = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8DwHwAFBQIAX8jx0gAAAABJRU5ErkJggg==");

		public Task<MediaFile[]> PickMediasAsync()
		{
			pending = new TaskCompletionSource<MediaFile[]>();
			return pending.Task;
		}

		public static string Pick(string paths)
		{
			var tcs = pending;
			if (tcs == null) return "no pick pending";
			pending = null;
			var files = paths.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
				.Where(System.IO.File.Exists).Select(Path.GetFullPath)
				.Select(p => new MediaFile(p, IsVideo(p) ? (Func<Stream>)(() => new MemoryStream(BlankPng)) : () => System.IO.File.OpenRead(p)))
				.ToArray();
			tcs.TrySetResult(files);
			return null;
		}

		static bool IsVideo(string path)
		{
			var ext = Path.GetExtension(path).ToLowerInvariant();
			return ext == ".mp4" || ext == ".mov" || ext == ".m4v" || ext == ".avi" || ext == ".3gp";
		}
	}

	// Stands in for the platform's media downloader: saves the file into <data folder>/Downloads
	public class MediaDownloader : IMediaDownloader
	{
		static readonly HttpClient Http = new HttpClient();

		public async Task<Exception> DownloadVideo(Uri downloadUri, string headerText, string popupText, string buttonText)
		{
			try
			{
				var folder = Path.Combine(Head.DataFolder, "Downloads");
				Directory.CreateDirectory(folder);
				using (var response = await Http.GetAsync(downloadUri))
				{
					response.EnsureSuccessStatusCode();
					var disposition = response.Content.Headers.ContentDisposition;
					var name = disposition == null ? null : (disposition.FileNameStar ?? disposition.FileName);
					name = Path.GetFileName((name ?? downloadUri.LocalPath).Trim('"'));
					if (string.IsNullOrEmpty(name)) name = "download";
					System.IO.File.WriteAllBytes(Path.Combine(folder, name), await response.Content.ReadAsByteArrayAsync());
				}
				return null;
			}
			catch (Exception ex)
			{
				return ex;
			}
		}
	}
}

/*
 * Builds the business data objects from raw values, so callers need not set their properties one
 * by one. Tickets get the current local time as DateAdded unless a date is given. Picked media
 * files get upload metadata whose content type is looked up by file extension in a
 * case-insensitive table.
 */
using System;
using System.Collections.Generic;
using System.IO;
using WelveRel.BusinessLogic.MediaPicker;

namespace WelveRel.BusinessData
{
	/// <summary>
	/// Creates the business data objects.
	/// </summary>
	public static class BusinessDataFactory
	{
		private const string UnknownContentType = "UNKNOWN";

		/// <summary>
		/// Case-insensitive, so ".JPG" and ".jpg" both give "image/jpeg".
		/// </summary>
		private static readonly Dictionary<string, string> contentTypes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) {
			{ ".jpg", "image/jpeg" }, { ".jpeg", "image/jpeg" }, { ".png", "image/png" }, { ".gif", "image/gif" },
			{ ".bmp", "image/bmp" }, { ".heic", "image/heic" }, { ".mp4", "video/mp4" }, { ".m4v", "video/x-m4v" },
			{ ".mov", "video/quicktime" }, { ".3gp", "video/3gpp" }, { ".avi", "video/x-msvideo" }
		};

		public static TicketData CreateTicketData(string code)
		{
			return new TicketData(code);
		}

		public static TicketData GetTicketData(string code, string dateAdded)
		{
			// The constructor first stamps the current time, and the object initializer then
			// replaces it with the given date.
			return new TicketData(code) { DateAdded = dateAdded };
		}

		public static LoginData GetLoginData(string email, string password)
		{
			return new LoginData { Email = email, Password = password };
		}

		public static AccountData GetAccountData(string firstName, string lastName, string email, string password, string language, string loginToken, DateTime tokenExpireTime)
		{
			return new AccountData {
				FirstName = firstName, LastName = lastName, Email = email, Password = password,
				Language = language, LoginToken = loginToken, TokenExpiresAt = tokenExpireTime
			};
		}

		/// <summary>
		/// The upload metadata of a picked file: its name as title, its content type from the extension ("UNKNOWN" if neither image nor video).
		/// </summary>
		public static MediaData GetMediaData(MediaFile file)
		{
			string contentType;
			// Path.GetExtension gives "" for a name without a dot, which misses the table, so
			// "clip" gets "UNKNOWN" while "a.MOV" gets "video/quicktime".
			if (!contentTypes.TryGetValue(Path.GetExtension(file.Path) ?? "", out contentType)) {
				contentType = UnknownContentType;
			}

			return new MediaData {
				Title = Path.GetFileName(file.Path),
				ContentType = contentType,
				Source = MediaSource.Footage,
				DateAdded = DateTime.Now.ToString("yyyy-MM-dd HH:mm")
			};
		}
	}
}

/*
 * End-to-end tests of tickets, personal media and the home feeds. Each test starts a backend
 * Server with a guest or newly registered AppSession, drives the app with console commands (scan,
 * pick, tap, answer) and reads the text screen. Register creates an account through the UI;
 * AddTicket scans a code from the Ticket tab and waits for its cell. Once a ticket is added, its
 * clips appear in My media. Some state is set up through the server's HTTP API, and one step runs
 * alongside the app to catch a passing upload screen.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Xunit;

namespace WelveRel.Tests
{
	/// <summary>Issue 5: tickets, media and feeds end to end.</summary>
	public class MediaTests
	{
		/// <summary>
		/// Keeps only the list cells, so two screens can be compared while buttons, alerts or
		/// progress lines differ.
		/// </summary>
		static string Cells(string screen) { return string.Join("\n", screen.Split('\n').Where(l => l.Contains("cell:"))); }

		/// <summary>
		/// Ticket cells show the scan day in this local yyyy-MM-dd form.
		/// </summary>
		static string Today { get { return DateTime.Now.ToString("yyyy-MM-dd"); } }

		/// <summary>
		/// Goes through CreateAccount, so the account has language EN and password secret1, which
		/// 687 relies on.
		/// </summary>
		static AppSession Register(string email)
		{
			var app = AppSession.Guest();
			app.Do("tap Account");
			app.Do("tap CREATE ACCOUNT");
			app.CreateAccount(email);
			return app;
		}

		/// <summary>
		/// Returns once the scanned code is listed, so the server has accepted the ticket.
		/// </summary>
		static void AddTicket(AppSession app, string code)
		{
			app.Do("tap Ticket");
			app.Do("tap SCAN TICKET");
			app.Do("scan " + code);
			app.WaitFor("cell: " + code);
		}

		[Fact]
		public void TicketsScanListDetailAndBuy()
		{
			using (var server = new Server())
			using (var app = Register("tina@example.org"))
			{
				app.Do("tap Ticket");
				app.WaitFor("You have no tickets yet.");
				app.Do("tap SCAN TICKET");
				// "12345" is rejected by the app's own format check, so the alert appears without
				// waiting.
				Assert.Contains("Invalid ticket: This code is not a valid WelveRel ticket.", app.Do("scan 12345"));
				app.Do("answer OK");
				app.Do("scan 1601160116011601");
				string list = app.WaitFor("cell: 1601160116011601 | " + Today);
				// The ticket list is the tab's root, so it starts with its header and title and
				// shows no back button.
				Assert.StartsWith("== MY TICKETS ==\nMY TICKETS\n", list);
				Assert.DoesNotContain("customBackButton", list);
				Assert.Contains("qr: 1601160116011601", list);

				app.Do("tap SCAN TICKET");
				app.Do("scan 1601160116011601");
				app.WaitFor("This ticket is already registered.");
				app.Do("answer OK");
				app.Do("scan 9999999999999999");
				app.WaitFor("This ticket is unknown.");
				app.Do("answer OK");
				app.Do("scan 180218021802180218");
				// A second ticket of another code is listed, but this one shows no QR code in the
				// list, only on its detail page.
				list = app.WaitFor("cell: 180218021802180218 | " + Today);
				Assert.DoesNotContain("qr: 180218021802180218", list);

				string detail = app.Do("tap 180218021802180218");
				Assert.Contains("180218021802180218\n" + Today + " ", detail);
				Assert.Contains("qr: 180218021802180218", detail);
				app.Do("tap customBackButton");
				Assert.Contains("open https://www.welverel.example/tickets", app.Do("tap BUY TICKETS ONLINE"));

				// the password changed and changed back elsewhere: the server rejects the app's token, the app logs in again
				string token = server.Token("tina@example.org", "secret1");
				server.Post("api/account/password", "{\"OldPassword\":\"secret1\",\"NewPassword\":\"secret2\"}", token);
				server.Post("api/account/password", "{\"OldPassword\":\"secret2\",\"NewPassword\":\"secret1\"}", token);
				// Leaving the Ticket tab and coming back makes it load again, so the next request
				// carries the rejected token.
				app.Do("tap Home");
				app.Do("tap Ticket");
				Assert.DoesNotContain("ALERT", app.WaitFor("cell: 180218021802180218"));
			}
		}

		[Fact]
		public void ScannedTicketOpensRegistrationOrLogin()
		{
			using (new Server())
			using (var app = AppSession.Guest())
			{
				app.Do("tap Account");
				app.Do("tap SCAN TICKET");
				app.Do("scan 20012001200120012001");
				app.WaitFor("== REGISTER ==");
				app.CreateAccount("rita@example.org");
				app.Do("tap Ticket");
				app.WaitFor("cell: 20012001200120012001");

				app.Do("tap Account");
				app.Do("tap LOG OUT");
				app.Do("tap SCAN TICKET");
				app.Do("scan 20012001200120012001");
				app.WaitFor("== LOGIN ==");
			}
		}

		[Fact]
		public async Task MyMediaUploadDeletePublishShareSaveAndPlay()
		{
			using (var server = new Server())
			using (var app = Register("mia@example.org"))
			{
				string dir = Directory.CreateTempSubdirectory("welverel-files").FullName;
				// Three files for the three upload cases: a non-empty video, a file of a type that
				// is refused, and an empty image.
				string video = Path.Combine(dir, "holiday.mp4"), text = Path.Combine(dir, "notes.txt"), empty = Path.Combine(dir, "empty.jpg");
				File.WriteAllBytes(video, new byte[] { 0, 0, 0, 24, 102, 116, 121, 112 });
				File.WriteAllText(text, "notes");
				File.WriteAllBytes(empty, new byte[0]);

				app.Do("tap My media");
				app.WaitFor("You have no clips or footage yet.");
				AddTicket(app, "1601160116011601");
				app.Do("tap My media");
				app.WaitFor("media/2/thumb");

				app.Do("tap UPLOAD");
				// Runs pick on another task so that WaitFor can catch the "uploading" screen while
				// the upload is still going; awaiting pick then ensures the command has returned.
				var pick = Task.Run(() => app.Do("pick " + video));
				app.WaitFor("file(s) uploading");
				await pick;
				string screen = app.WaitFor("button: UPLOAD");
				Assert.Contains("media/6/thumb", screen);
				Assert.DoesNotContain("uploading", screen);
				app.Do("tap UPLOAD");
				// The file type is checked before any upload, so the alert appears within the pick
				// command itself.
				Assert.Contains("Only images and videos can be uploaded.", app.Do("pick " + text));
				screen = app.Do("answer OK");
				app.Do("tap UPLOAD");
				app.Do("pick " + empty);
				app.WaitFor("The upload failed. The file is empty.");
				// A failed upload leaves the list as it was before.
				Assert.Equal(Cells(screen), Cells(app.Do("answer OK")));
				app.Do("tap UPLOAD");
				// A pick without a path is a cancelled picker: nothing changes and the UPLOAD
				// button is back.
				string cancelled = app.Do("pick");
				Assert.Equal(Cells(screen), Cells(cancelled));
				Assert.Contains("button: UPLOAD", cancelled);

				Assert.Contains("Do you really want to delete", app.Do("tap delete.png"));
				// Answering No keeps the clip; only Yes deletes it.
				Assert.Contains("media/6/thumb", app.Do("answer No"));
				app.Do("tap delete.png");
				app.Do("answer Yes");
				Assert.DoesNotContain("media/6/thumb", app.WaitFor("button: UPLOAD"));

				// An unpublished clip cannot be shared; sharing works only after it is published.
				Assert.Contains("This clip cannot be shared.", app.Do("tap share.png"));
				app.Do("answer OK");
				app.Do("tap publish.png");
				app.Do("answer Yes");
				screen = app.WaitFor("button: UPLOAD");
				Assert.Single(screen.Split('\n'), l => l.Contains("publish.png"));
				// The published clip now appears in the public best-of feed, and its share link
				// uses the same id.
				Assert.Contains("/media/1/", await new HttpClient().GetStringAsync(server.Url + "api/bestof"));
				Assert.Contains("share " + server.Url + "share/1 ", app.Do("tap share.png"));

				app.Do("tap download.png");
				app.WaitFor("The video has been saved to your downloads.");
				app.Do("answer OK");
				// The download lands in the session's own Downloads folder; Single fails unless
				// exactly one file is there.
				Assert.NotEmpty(File.ReadAllBytes(Directory.GetFiles(Path.Combine(app.DataFolder, "Downloads")).Single()));

				Assert.Contains("video " + server.Url + "media/1/stream", app.Do("tap media/1/thumb"));
				Assert.Contains("== MY MEDIA ==", app.Do("tap customBackButton"));
			}
		}

		[Fact]
		public async Task HomeFeedsListAndOpenTheirItemsOrShowTheConnectionAlert()
		{
			using (var server = new Server())
			using (var app = AppSession.Guest())
			{
				// another user, set up through the server's API, owns ticket 1601... and published its second clip
				server.Post("api/account", "{\"EMail\":\"pia@example.org\",\"Password\":\"secret1\",\"FirstName\":\"Pia\",\"LastName\":\"Muster\",\"Language\":\"en\",\"TicketCode\":\"1601160116011601\"}");
				server.Post("api/media/2/publish", "{}", server.Token("pia@example.org", "secret1"));

				app.Do("tap BEST OF");
				string feed = app.WaitFor("media/2/thumb");
				Assert.DoesNotContain("media/1/thumb", feed);
				// Tapping a thumbnail plays that clip's stream from the server.
				Assert.Contains("video " + server.Url + "media/2/stream", app.Do("tap media/2/thumb"));
				app.Do("tap customBackButton");
				Assert.Contains("share " + server.Url + "share/2 ", app.Do("tap share.png"));
				app.Do("tap customBackButton");

				app.Do("tap EVENTS");
				app.WaitFor("cell: FAMILY DAY | SOUTH HALL");
				Assert.Contains("open https://events.welverel.example/en/summer-night", app.Do("tap SUMMER NIGHT"));
				app.Do("tap customBackButton");

				app.Do("tap BRIRERO");
				app.WaitFor("cell: NIGHT SESSION");
				Assert.Contains("open https://www.brirero.example/video/best-jumps", app.Do("tap BEST JUMPS"));
				app.Do("tap customBackButton");

				// Stopping the server mid-session makes the next feed load fail with a connection
				// alert instead of a list.
				server.Dispose();
				app.Do("tap EVENTS");
				Assert.Contains("Connection error: The server could not be reached.", app.WaitFor("! ALERT"));
				app.Do("answer OK");
			}
		}
	}
}

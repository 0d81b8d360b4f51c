/*
 * Checks start-up and guest behaviour by driving an AppSession with text commands (tap, type,
 * scan, answer) and searching the text that comes back for expected markers. Each test makes its
 * own session, and most use the guest session disposed through using. The checks match substrings,
 * so order matters only where a back tap must reveal a given page.
 */
using System.IO;
using Xunit;

namespace WelveRel.Tests
{
	/// <summary>Issue 3: the start and the jobs of a guest.</summary>
	public class StartTests
	{
		[Fact]
		public void FirstStartShowsSplashThenWelcomeOnlyOnce()
		{
			var app = new AppSession();
			Assert.Contains("SplashScreenPage", app.Platform.Screen);
			app.WaitFor("== Welcome ==");
			// Restart returns a new session and app is reassigned to it, so the Dispose at the end
			// is called on that returned session.
			app = app.Restart();
			app.WaitFor("cell: EXHIBITION");
			Assert.DoesNotContain("Welcome", app.Platform.Screen);
			Assert.True(File.Exists(Path.Combine(app.DataFolder, "properties.json")));
			app.Dispose();
		}

		[Fact]
		public void GuestSeesHomeListUnderTheHomeTitle()
		{
			using (var app = AppSession.Guest())
			{
				string screen = app.Platform.Screen;
				// StartsWith pins the title to the very start of the text, with lines joined by
				// \n.
				Assert.StartsWith("== WELVEREL ==\nWELVEREL", screen);
				foreach (var entry in new[] { "EXHIBITION", "BEST OF", "EVENTS", "LOCATION", "BRIRERO" })
					Assert.Contains("cell: " + entry, screen);
				foreach (var tab in new[] { "Home", "My media", "Account", "Extras", "Ticket" })
					Assert.Contains("tap: " + tab, screen);
			}
		}

		[Fact]
		public void HomeEntriesOpenTheirPagesAndBackReturns()
		{
			using (var app = AppSession.Guest())
			{
				Assert.Contains("hands-on media exhibition", app.Do("tap EXHIBITION"));
				// Each back tap is checked against the page it should reveal, which tests the
				// navigation order one step at a time.
				Assert.Contains("cell: EXHIBITION", app.Do("tap customBackButton"));

				app.Do("tap LOCATION");
				Assert.Contains("open https://www.welverel.example/travel/public-transport", app.Do("tap https://www.welverel.example/travel/public-transport"));
				Assert.Contains("open https://www.welverel.example/tickets", app.Do("tap BUY TICKETS ONLINE"));
				Assert.Contains("== TERMS ==", app.Do("tap TERMS OF USE"));
				app.Do("tap customBackButton");
				string viewer = app.Do("tap location.jpg");
				Assert.Contains("== ImageViewerPage ==", viewer);
				// The viewer was opened from LOCATION, so one back tap returns there and a second
				// one reaches the home list.
				Assert.Contains("== LOCATION ==", app.Do("tap customBackButton"));
				Assert.Contains("cell: EXHIBITION", app.Do("tap customBackButton"));
			}
		}

		[Fact]
		public void TabsNeedAnAccountAndExtrasScansLinks()
		{
			using (var app = AppSession.Guest())
			{
				Assert.Contains("PLEASE LOG IN TO USE THIS FEATURE.", app.Do("tap My media"));
				Assert.Contains("PLEASE LOG IN TO USE THIS FEATURE.", app.Do("tap Ticket"));
				Assert.Contains("Log in or create an account", app.Do("tap LOG IN"));

				app.Do("tap Extras");
				Assert.Contains("== QR SCANNER ==", app.Do("tap QR SCANNER"));
				Assert.Contains("open https://example.org/x", app.Do("scan https://example.org/x"));
				// Text that is not a URL gives the invalid-ticket message instead of an open
				// command.
				Assert.Contains("Invalid ticket", app.Do("scan not a url"));
			}
		}

		[Fact]
		public void LoginWithAnEmptyFieldShowsTheFormAlert()
		{
			using (var app = AppSession.Guest())
			{
				app.Do("tap Account");
				app.Do("tap LOG IN");
				app.Do("type EmailEntry anna@example.org");
				// Only the email has been typed, so this login tap should raise the missing-data
				// alert.
				Assert.Contains("Missing data", app.Do("tap LOG IN"));
				// Answering OK closes the alert, and the typed email must still be in its entry
				// afterwards.
				string screen = app.Do("answer OK");
				Assert.DoesNotContain("Missing data", screen);
				Assert.Contains("entry EmailEntry: anna@example.org", screen);
			}
		}
	}
}

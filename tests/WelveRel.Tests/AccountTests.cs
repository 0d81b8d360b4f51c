/*
 * End-to-end tests of the account flows. Each test starts a backend Server, drives the app through
 * AppSession's text commands (tap, type, answer, signin) and checks the rendered screen or alert
 * texts. Guest and LogIn reach the account tab and log in through the UI. Register and Login post
 * JSON straight to the server's HTTP API, to create an account or read back what the server
 * stored. Restart reuses the same data folder, so several tests use it to check what survives a
 * new start: stored credentials, the chosen language and a logout.
 */
using System;
using System.IO;
using Xunit;

namespace WelveRel.Tests
{
	/// <summary>Issue 4: the account jobs.</summary>
	public class AccountTests
	{
		/// <summary>
		/// Starts as a guest and opens the Account tab, whose logged-out screen offers LOG IN and
		/// CREATE ACCOUNT.
		/// </summary>
		static AppSession Guest()
		{
			var app = AppSession.Guest();
			app.Do("tap Account");
			return app;
		}

		/// <summary>
		/// Fills and submits the login form but does not wait for the answer, so callers WaitFor
		/// the resulting screen or alert. A passed app must already show the logged-out Account
		/// tab, as after the tap on Account at 329.
		/// </summary>
		static AppSession LogIn(string email, string password, AppSession app = null)
		{
			app = app ?? Guest();
			app.Do("tap LOG IN");
			app.Do("type EmailEntry " + email);
			app.Do("type PasswordEntry " + password);
			app.Do("tap LoginButton");
			return app;
		}

		static void Register(Server server, string email, string password)
		{
			// Every account made here is Anna Muster with language en, which later asserts such as
			// "entry FirstNameEntry: Anna" rely on. Email and password are pasted into the JSON as
			// is, so they must hold no quote or backslash.
			server.Post("api/account", "{\"FirstName\":\"Anna\",\"LastName\":\"Muster\",\"EMail\":\"" + email + "\",\"Password\":\"" + password + "\",\"Language\":\"en\"}");
		}

		static string Login(Server server, string email, string password)
		{
			// Answers the raw login body; tests search it for stored fields such as Language, the
			// names or access_token.
			return server.Post("api/login", "{\"EMail\":\"" + email + "\",\"Password\":\"" + password + "\"}");
		}

		[Fact]
		public void RegisterFromTheAccountTabLogsIn()
		{
			using (var server = new Server())
			using (var app = Guest())
			{
				Register(server, "taken@example.org", "secret1");
				app.Do("tap CREATE ACCOUNT");
				// Before UsageButton is tapped, CreateButton raises no alert even on an empty
				// form; the field checks only run afterwards.
				Assert.DoesNotContain("ALERT", app.Do("tap CreateButton"));
				app.Do("tap UsageButton");
				Assert.Contains("Please fill in all fields.", app.Do("tap CreateButton"));
				app.Do("answer OK");
				app.Do("type FirstNameEntry Carla");
				app.Do("type LastNameEntry Neu");
				app.Do("type EmailEntry taken@example.org");
				app.Do("type PasswordEntry abc");
				// "abc" has 3 characters, below the minimum of 6 that the app checks before
				// contacting the server.
				Assert.Contains("at least 6 characters", app.Do("tap CreateButton"));
				app.Do("answer OK");
				app.Do("type PasswordEntry secret1");
				app.Do("tap CreateButton");
				// The email was registered through the API at 252, so this rejection comes from
				// the server and arrives asynchronously, hence WaitFor.
				app.WaitFor("This email address is already registered.");
				app.Do("answer OK");
				app.Do("type EmailEntry carla@example.org");
				// Choosing DE switches the UI at once, so the account page header shows in German,
				// and the account is stored with Language de, as 274 checks.
				app.Do("tap DE");
				app.Do("tap CreateButton");
				string screen = app.WaitFor("== MEIN KONTO ==");
				Assert.Contains("entry FirstNameEntry: Carla", screen);
				Assert.Contains("entry LastNameEntry: Neu", screen);
				Assert.Contains("\"Language\":\"de\"", Login(server, "carla@example.org", "secret1"));
			}
		}

		[Fact]
		public void RegisterWithGoogleAndFacebook()
		{
			using (new Server())
			using (var app = Guest())
			{
				app.Do("tap CREATE ACCOUNT");
				app.Do("tap UsageButton");
				// signin simulates the provider's sign-in with first name, last name and email;
				// the app then creates the account and shows it without the form.
				app.Do("signin GoogleButton Gina Goo gina@example.org");
				Assert.Contains("entry FirstNameEntry: Gina", app.WaitFor("== MY ACCOUNT =="));
				// Logging out returns to the Account tab, so the second provider starts from the
				// same screen as the first.
				app.Do("tap LogoutButton");
				app.Do("tap CREATE ACCOUNT");
				app.Do("tap UsageButton");
				app.Do("signin FacebookButton Fred Fox fred@example.org");
				Assert.Contains("entry LastNameEntry: Fox", app.WaitFor("== MY ACCOUNT =="));
			}
		}

		[Fact]
		public void LoginWithAWrongThenTheRightPassword()
		{
			using (var server = new Server())
			{
				Register(server, "anna@example.org", "secret1");
				var app = LogIn("anna@example.org", "wrong1");
				app.WaitFor("Login failed: The password is wrong.");
				app.Do("answer OK");
				// The form keeps the email after the failed attempt, so only the password is typed
				// again.
				app.Do("type PasswordEntry secret1");
				app.Do("tap LoginButton");
				Assert.Contains("entry FirstNameEntry: Anna", app.WaitFor("== MY ACCOUNT =="));
				app.Dispose();
			}
		}

		[Fact]
		public void RestartWithStoredCredentials()
		{
			using (var server = new Server())
			{
				Register(server, "anna@example.org", "secret1");
				var app = LogIn("anna@example.org", "secret1");
				app.WaitFor("== MY ACCOUNT ==");
				app = app.Restart();
				// Stored credentials skip the splash and welcome screens on a restart.
				Assert.DoesNotContain("SplashScreenPage", app.Platform.Screen);
				app.WaitFor("cell: EXHIBITION");
				Assert.Contains("entry FirstNameEntry: Anna", app.Do("tap Account"));

				// The password is changed behind the app's back with a token for the old password,
				// which leaves the app's stored login invalid, so the next start logs out with an
				// alert.
				server.Post("api/account/password", "{\"OldPassword\":\"secret1\",\"NewPassword\":\"secret2\"}", server.Token("anna@example.org", "secret1"));
				app = app.Restart();
				app.WaitFor("Logged out: Your login is no longer valid.");
				app.Do("answer OK");
				Assert.Contains("CREATE ACCOUNT", app.Do("tap Account"));

				LogIn("anna@example.org", "secret2", app);
				app.WaitFor("== MY ACCOUNT ==");
				// With the server gone, the restart cannot check the login: it shows the
				// connection alert but keeps the stored account logged in.
				server.Dispose();
				app = app.Restart();
				app.WaitFor("No connection: No internet connection.");
				app.Do("answer OK");
				Assert.Contains("== MY ACCOUNT ==", app.Do("tap Account"));
				app.Dispose();
			}
		}

		[Fact]
		public void ForgottenPasswordSendsTheMail()
		{
			var log = new StringWriter();
			var console = System.Console.Out;
			using (var server = new Server())
			using (var app = Guest())
			{
				Register(server, "anna@example.org", "secret1");
				app.Do("tap LOG IN");
				app.Do("type EmailEntry anna.example.org");
				// The email typed on the login page is carried over to the forgotten-password
				// form.
				Assert.Contains("entry EmailEntry: anna.example.org", app.Do("tap FORGOT PASSWORD?"));
				// "anna.example.org" has no @, so the format check rejects it before any request.
				Assert.Contains("Please enter a valid email address.", app.Do("tap SendReset"));
				app.Do("answer OK");
				app.Do("type EmailEntry anna@example.org");
				// The backend writes the reset mail to the console, so standard output is captured
				// only while the request runs and restored in finally, even if WaitFor fails.
				System.Console.SetOut(log);
				try
				{
					app.Do("tap SendReset");
					app.WaitFor("Email sent");
				}
				finally { System.Console.SetOut(console); }
				Assert.Contains("MAIL to anna@example.org: WelveRel password reset.", log.ToString());
				// After the confirmation the app returns to the login page.
				Assert.Contains("== LOGIN ==", app.Do("answer OK"));
			}
		}

		[Fact]
		public void ChangePasswordFromTheAccountPage()
		{
			using (var server = new Server())
			{
				Register(server, "anna@example.org", "secret1");
				var app = LogIn("anna@example.org", "secret1");
				app.WaitFor("== MY ACCOUNT ==");
				app.Do("tap ChangePasswordButton");
				// Two rejected changes: a wrong current password, and a new password equal to the
				// current one.
				foreach (var (current, error) in new[] { ("wrong1", "The current password is wrong."), ("secret1", "The new password must differ") })
				{
					app.Do("type CurrentPasswordEntry " + current);
					app.Do("type NewPasswordEntry secret1");
					app.Do("tap ChangePasswordButton");
					app.WaitFor(error);
					app.Do("answer OK");
				}
				app.Do("type CurrentPasswordEntry secret1");
				app.Do("type NewPasswordEntry secret2");
				app.Do("tap ChangePasswordButton");
				app.WaitFor("Your password has been changed.");
				Assert.Contains("== MY ACCOUNT ==", app.Do("answer OK"));
				// After the change the stored credentials still work on a restart, and the server
				// accepts the new password.
				app = app.Restart();
				app.WaitFor("cell: EXHIBITION");
				Assert.Contains("entry FirstNameEntry: Anna", app.Do("tap Account"));
				Assert.Contains("access_token", Login(server, "anna@example.org", "secret2"));
				app.Dispose();
			}
		}

		[Fact]
		public void EditAccountSavesNamesAndLanguage()
		{
			using (var server = new Server())
			{
				Register(server, "anna@example.org", "secret1");
				using (var app = LogIn("anna@example.org", "secret1"))
				{
					app.WaitFor("== MY ACCOUNT ==");
					// A type command without text leaves the entry empty, which triggers the name
					// check.
					app.Do("type FirstNameEntry");
					Assert.Contains("Please enter your first and last name.", app.Do("tap EditButton"));
					app.Do("answer OK");
					app.Do("type FirstNameEntry Annette");
					app.Do("type LastNameEntry Meier");
					// Saving with IT applies Italian right away: the alert, the tab title and the
					// logout button are all in Italian.
					app.Do("tap IT");
					app.Do("tap EditButton");
					app.WaitFor("Il tuo account è stato salvato.");
					string screen = app.Do("answer OK");
					Assert.Contains("tap: I miei media", screen);
					Assert.Contains("button: ESCI", screen);
					// The server answers the fields in this order, so the assert checks all three
					// saved values at once.
					Assert.Contains("\"Language\":\"it\",\"FirstName\":\"Annette\",\"LastName\":\"Meier\"", Login(server, "anna@example.org", "secret1"));
				}
			}
		}

		[Fact]
		public void LogoutThenAnotherAccountLogsIn()
		{
			using (var server = new Server())
			{
				Register(server, "anna@example.org", "secret1");
				server.Post("api/account", "{\"FirstName\":\"Bob\",\"LastName\":\"Bauer\",\"EMail\":\"bob@example.org\",\"Password\":\"bobpass\",\"Language\":\"en\"}");
				var app = LogIn("anna@example.org", "secret1");
				app.WaitFor("== MY ACCOUNT ==");
				Assert.Contains("CREATE ACCOUNT", app.Do("tap LogoutButton"));
				// After logout both My media and Ticket ask for a login instead of loading data.
				Assert.Contains("PLEASE LOG IN TO USE THIS FEATURE.", app.Do("tap My media"));
				Assert.Contains("PLEASE LOG IN TO USE THIS FEATURE.", app.Do("tap Ticket"));
				app.Do("tap Account");
				// a password reset needs no login, and leaves the logged-out account's token invalid
				app.Do("tap LOG IN");
				app.Do("tap FORGOT PASSWORD?");
				app.Do("type EmailEntry anna@example.org");
				app.Do("tap SendReset");
				app.WaitFor("Email sent");
				app.Do("answer OK");
				// After the reset mail is confirmed the login page is shown, as in
				// ForgottenPasswordSendsTheMail, so Bob's credentials go into the same form.
				app.Do("type EmailEntry bob@example.org");
				app.Do("type PasswordEntry bobpass");
				app.Do("tap LoginButton");
				Assert.Contains("entry FirstNameEntry: Bob", app.WaitFor("== MY ACCOUNT =="));
				app.Do("tap LogoutButton");
				// The logout is stored, so the restart lands on the logged-out Account tab.
				app = app.Restart();
				app.WaitFor("cell: EXHIBITION");
				Assert.Contains("CREATE ACCOUNT", app.Do("tap Account"));
				app.Dispose();
			}
		}
	}
}

/*
 * Checks that the FR and DE buttons switch the UI texts at once, and that the language saved on
 * the account page is kept with the account and still applies after a Restart on the same data
 * folder.
 */
using Xunit;

namespace WelveRel.Tests
{
	/// <summary>Issue 6: the UI languages.</summary>
	public class LanguageTests
	{
		[Fact]
		public void LanguageButtonsSwitchTheTextsAndTheAccountLanguageStays()
		{
			using (new Server())
			{
				var app = AppSession.Guest();
				app.Do("tap Account");
				app.Do("tap CREATE ACCOUNT");
				string french = app.Do("tap FR");
				Assert.Contains("== INSCRIPTION ==", french);
				Assert.Contains("Crée ton compte pour voir tes clips et tes séquences.", french);
				// Leaving the form drops the French choice: the account tab shows in English
				// again.
				Assert.Contains("== ACCOUNT ==", app.Do("tap customBackButton"));

				app.Do("tap CREATE ACCOUNT");
				app.CreateAccount("lena@example.org");
				app.Do("tap DE");
				app.Do("tap SPEICHERN");
				app.WaitFor("Dein Konto wurde gespeichert.");
				string german = app.Do("answer OK");
				Assert.Contains("== MEIN KONTO ==", german);
				Assert.Contains("tap: Konto", german);

				app = app.Restart();
				app.WaitFor("cell: AUSSTELLUNG");
				Assert.Contains("tap: Meine Medien", app.Platform.Screen);
				app.Dispose();
			}
		}
	}
}

using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using Microsoft.AspNetCore.Builder;
using WelveRel.Console;
using Xamarin.Forms.Platform;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WelveRel.Tests
{
	/// <summary>The backend stand-in on a free loopback port, which the app's setting points at.</summary>
	public sealed class Server : IDisposable
	{
		private readonly WebApplication app;

		public Server()
		{
			// Port 0 lets the system choose a free port; app.Urls then holds the real address.
			app = BackendServer.Create("http://127.0.0.1:0");
			app.StartAsync().Wait();
			Url = app.Urls.First() + "/";
			// The variable is process-wide, so each new Server redirects every app started after
			// it.
			Environment.SetEnvironmentVariable("WELVEREL_API", Url);
		}

		public string Url { get; private set; }

		/// <summary>Posts JSON to the server's HTTP API, to set up state behind the app's back; answers the body.</summary>
		public string Post(string path, string json, string token = null)
		{
			using (var client = new HttpClient())
			{
				var request = new HttpRequestMessage(HttpMethod.Post, Url + path) { Content = new StringContent(json, Encoding.UTF8, "application/json") };
				if (token != null) request.Headers.Add("Authorization", "Bearer " + token);
				var response = client.SendAsync(request).Result;
				response.EnsureSuccessStatusCode();
				return response.Content.ReadAsStringAsync().Result;
			}
		}

		/// <summary>A login token of the account, from the server's HTTP API.</summary>
		public string Token(string email, string password)
		{
			// Takes the text between "access_token":" and the next quote; an answer without a
			// token throws IndexOutOfRangeException.
			return Post("api/login", "{\"EMail\":\"" + email + "\",\"Password\":\"" + password + "\"}").Split("access_token\":\"")[1].Split('"')[0];
		}

		public void Dispose()
		{
			app.StopAsync().Wait();
		}
	}

	/// <summary>The app started as the console head starts it, in a data folder of its own.</summary>
	public sealed class AppSession : IDisposable
	{
		public AppSession(string dataFolder = null)
		{
			// A fresh session gets its own temporary folder; Restart passes the old one so stored
			// properties survive.
			DataFolder = dataFolder ?? Directory.CreateTempSubdirectory("welverel").FullName;
			Platform = new ConsolePlatform(DataFolder);
			Head.Setup(Platform, DataFolder);
			// A start is a new process on the phone: the language is read again from the properties or the device
			typeof(GlobalizationHelper).GetField("isInitialized", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
			// A null Culture makes the resource lookups follow the current UI culture again.
			typeof(App).Assembly.GetType("WelveRel.Resources.AppTextResources").GetProperty("Culture", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
			// Started only after the resets, so the new App picks its language afresh.
			Platform.Start(() => new App());
		}

		/// <summary>A first start, continued without an account to the home list.</summary>
		public static AppSession Guest()
		{
			var app = new AppSession();
			app.WaitFor("CONTINUE WITHOUT ACCOUNT");
			app.Do("tap CONTINUE WITHOUT ACCOUNT");
			app.WaitFor("cell: EXHIBITION");
			return app;
		}

		/// <summary>Fills the open registration form as a user does (language EN); ends on the account page.</summary>
		public void CreateAccount(string email, string first = "Anna", string last = "Muster")
		{
			Do("type FirstNameEntry " + first);
			Do("type LastNameEntry " + last);
			Do("type EmailEntry " + email);
			Do("type PasswordEntry secret1");
			Do("tap EN");
			Do("tap UsageButton");
			Do("tap CREATE ACCOUNT");
			WaitFor("== MY ACCOUNT ==");
		}

		public string DataFolder { get; private set; }

		public ConsolePlatform Platform { get; private set; }

		public string Do(string command)
		{
			return Platform.Execute(command);
		}

		/// <summary>Waits until the screen shows the text, and answers the screen.</summary>
		public string WaitFor(string text, int timeoutMs = 15000)
		{
			// A timeout fails the test and shows the screen as it stood.
			Assert.True(Platform.WaitFor(text, timeoutMs), "'" + text + "' not shown on:\n" + Platform.Screen);
			return Platform.Screen;
		}

		/// <summary>Quits the app and starts it again on the same data folder.</summary>
		public AppSession Restart()
		{
			// The old app quits and stops before a new one opens the same data folder.
			Dispose();
			return new AppSession(DataFolder);
		}

		public void Dispose()
		{
			// quit goes to the app first; Stop then ends the platform.
			Platform.Execute("quit");
			Platform.Stop();
		}
	}
}

/*
 * Checks below the UI: BusinessFacade's email and password format rules, and how ApiImplementation
 * maps HTTP outcomes to ResponseCode values. The second test points WELVEREL_API at a free port,
 * first with nothing listening, then with an HttpListener that serves exactly one request per
 * Answer call with a chosen status and body.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using WelveRel.BusinessLogic;
using WelveRel.Network;
using Xunit;

namespace WelveRel.Tests
{
	/// <summary>The app's own rules and error paths that the jobs rest on.</summary>
	public class RulesTests
	{
		[Fact]
		public void EmailAndPasswordFormats()
		{
			var facade = BusinessFacade.Instance;
			Assert.True(facade.ValidateEmailFormat("anna@example.org"));
			Assert.False(facade.ValidateEmailFormat("anna@example"));
			Assert.False(facade.ValidateEmailFormat("anna.example.org"));
			Assert.False(facade.ValidateEmailFormat(""));
			// "secret" has 6 characters and passes, "short" has 5 and fails, so the minimum length
			// is 6; null is refused.
			Assert.True(facade.ValidatePasswordFormat("secret"));
			Assert.False(facade.ValidatePasswordFormat("short"));
			Assert.False(facade.ValidatePasswordFormat(null));
		}

		/// <summary>The HTTP answers that no backend route gives, mapped by ApiImplementation.</summary>
		[Fact]
		public async Task ServerAnswersMapToResponseCodes()
		{
			// No listener is on this port yet, so the first call fails to connect and maps to
			// NETWORK_FAILURE.
			int port = FreePort();
			var api = new ApiImplementation();
			Environment.SetEnvironmentVariable("WELVEREL_API", "http://127.0.0.1:" + port + "/");
			Assert.Equal(ResponseCode.NETWORK_FAILURE, (await api.GetVHSBestOfFeed()).Code);

			using (var listener = new HttpListener())
			{
				listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
				listener.Start();
				Assert.Equal(ResponseCode.INTERNAL_ERROR, (await Answer(listener, api.GetVHSBestOfFeed(), 500, "")).Code);
				Assert.Equal(ResponseCode.RESPONSE_PARSING_FAILED, (await Answer(listener, api.GetVHSBestOfFeed(), 200, "<html>")).Code);
				var bad = await Answer(listener, api.GetVHSBestOfFeed(), 400, "");
				Assert.Equal(ResponseCode.BAD_REQUEST, bad.Code);
				Assert.Equal(BackendResponseException.BackendErrorCode.UNKNOWN_ERROR, bad.ErrorCode);
			}
		}

		/// <summary>
		/// Binding port 0 lets the system choose a free port, which is read and released so the
		/// HttpListener can take it later.
		/// </summary>
		static int FreePort()
		{
			var socket = new TcpListener(IPAddress.Loopback, 0);
			socket.Start();
			int port = ((IPEndPoint)socket.LocalEndpoint).Port;
			socket.Stop();
			return port;
		}

		/// <summary>
		/// The call is already running when passed in, so the listener's next request is its
		/// request; the response is written and closed before the call's result is awaited.
		/// </summary>
		static async Task<T> Answer<T>(HttpListener listener, Task<T> call, int status, string body)
		{
			var context = await listener.GetContextAsync();
			context.Response.StatusCode = status;
			byte[] bytes = Encoding.UTF8.GetBytes(body);
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
			return await call;
		}
	}
}

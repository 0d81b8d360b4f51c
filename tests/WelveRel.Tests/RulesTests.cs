using Xunit;

namespace WelveRel.Tests
{
	/// <summary>The app's own rules that the account jobs rest on.</summary>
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
			Assert.True(facade.ValidatePasswordFormat("secret"));
			Assert.False(facade.ValidatePasswordFormat("short"));
			Assert.False(facade.ValidatePasswordFormat(null));
		}
	}
}

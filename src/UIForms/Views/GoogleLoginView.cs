/*
 * A view whose two delegate fields receive a login's name and email, or an error message.
 */
using Xamarin.Forms;

namespace WelveRel.UIForms.Views
{
	public class GoogleLoginView : Xamarin.Forms.View
	{
		public delegate void LoginDelegate(string firstName, string lastName, string email);
		public LoginDelegate LoggedIn;

        public delegate void LoginErrorDelegate(string errorMessage);
        public LoginErrorDelegate LoginError;
	}
}

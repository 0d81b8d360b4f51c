/*
 * Subclasses GoogleLoginView without adding members, so it behaves the same.
 */
using Xamarin.Forms;


namespace WelveRel.UIForms.Views
{
	public class FacebookLoginButton : GoogleLoginView
	{
		public FacebookLoginButton() : base()
		{
		}
		
	}
}

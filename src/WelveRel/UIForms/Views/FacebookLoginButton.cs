using Xamarin.Forms;

using HB.Framework.UIForms.User;

namespace WelveRel.UIForms.Views
{
	public class FacebookLoginButton : GoogleLoginView
	{
		public FacebookLoginButton() : base()
		{
		}
		
	}
}

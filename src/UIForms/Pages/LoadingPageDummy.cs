using Xamarin.Forms;

using WelveRel.UIForms.Views;

namespace WelveRel.UIForms.Pages
{
	/// <summary>
	/// Page shown while the app initializes or while a blocking call runs.
	/// </summary>
	public class LoadingPageDummy : ContentPage
	{
		/// <summary>
		/// Has no logic of its own; it only shows a LoadingView on black.
		/// </summary>
		public LoadingPageDummy()
		{
			BackgroundColor = Color.Black;
			Content = new LoadingView();
		}
	}
}

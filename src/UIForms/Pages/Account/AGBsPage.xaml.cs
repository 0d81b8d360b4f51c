/*
 * Shows a page built from compiled XAML and, each time it appears, logs an "AGBs" page open
 * through the DependencyService-resolved analytics service.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelveRel.UIForms.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class AGBsPage : ContentPage
	{
		public AGBsPage()
		{
			InitializeComponent();
		}

		/*=== Overridden Methods ============================================ */

		protected override void OnAppearing()
		{
			// Base handling runs before the analytics call.
			base.OnAppearing();
			// Google Analytics
			DependencyService.Get<IGoogleAnalyticsService>().TrackPageOpen("AGBs");
		}
	}
}

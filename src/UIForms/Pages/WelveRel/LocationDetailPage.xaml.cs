/*
 * Code-behind for a location detail page: the constructor wires the ticket button, terms button
 * and three URL labels to handlers. Tapped images open a modal viewer, and each appearance logs a
 * page view through an analytics service resolved at runtime.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using WelveRel.UIForms.Views;
using WelveRel.Resources;

namespace WelveRel.UIForms.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class LocationDetailPage : ContentPage
	{
		public LocationDetailPage()
		{
			InitializeComponent();
			BuyTicketOnlineButton.Clicked += BuyTicketOnlineButton_Clicked;
			AGBButton.Clicked += NavigateToAGBs;
            Url1Label.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(obj =>
                {
                    OpenUri(Url1Label.Text);
                })
            });
            Url2Label.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(obj =>
                {
                    OpenUri(Url2Label.Text);
                })
            });
            Url3Label.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(obj =>
                {
                    OpenUri(Url3Label.Text);
                })
            });
		}

        private void OpenUri(String webpage)
        {
            if (!webpage.StartsWith("http", StringComparison.CurrentCulture))
            {
                Device.OpenUri(new Uri("http://" + webpage));
            }
            else
            {
                Device.OpenUri(new Uri(webpage));
            }
        }

		public void OnImageTapped(Object sender, EventArgs args)
		{
			var imageView = sender as Image;
			// Senders that are not an Image are ignored.
			if(imageView!=null){
				var imageSource = imageView.Source;
				// The viewer is pushed modally on the application's main page, not through this
				// page's navigation.
				Application.Current.MainPage.Navigation.PushModalAsync(new ImageViewerPage(imageSource, TabBarView.TabId.WelveRel));
			}
		}

		protected void BuyTicketOnlineButton_Clicked (object sender, EventArgs args)
		{
			try {
				Device.OpenUri (new Uri (AppTextResources.LOCATION_TICKETS_BUY_URL));
			} catch (Exception e) {
				var extraData = new Dictionary<string, string> ();
				extraData.Add ("url", AppTextResources.LOCATION_TICKETS_BUY_URL);
				Xamarin.Insights.Report (e, extraData, Xamarin.Insights.Severity.Error);
			}
		}

		private void NavigateToAGBs(object sender, EventArgs args){
            MainPage.NavigationPushAsync(this, new AGBsPage(), true);
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();
			// This runs each time the page appears, so returning to the page counts again.
			DependencyService.Get<IGoogleAnalyticsService>().TrackPageOpen("Location");
		}
	}
}

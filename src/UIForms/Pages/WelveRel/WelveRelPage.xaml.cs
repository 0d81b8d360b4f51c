/*
 * Shows a tappable list of five navigation tiles, each pairing upper-cased title and subtitle
 * resources with an image and a command that opens another page. The constructor builds the list
 * and wires the tap handler, which runs the tapped tile's command. Each time the page appears it
 * reports a page-open event to the analytics service.
 */
using System;
using System.Collections.ObjectModel;

using WelveRel.Resources;
using WelveRel.UIForms.Views;
using WelveRel.ViewModel;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelveRel.UIForms.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class WelveRelPage : ContentPage
	{
		#region Constructors

		/// <summary>
		/// The list is built once here, so tiles and their commands live as long as the page.
		/// </summary>
		public WelveRelPage()
		{
			InitializeComponent();
			NavigationList.ItemsSource = CreateCells();
			NavigationList.ItemTapped += OnItemTapped;
        }

        protected override void OnAppearing()
        {
			base.OnAppearing();
            DependencyService.Get<IGoogleAnalyticsService>().TrackPageOpen("WelveRel");

        }
		#endregion

		#region Private methods

		/// <summary>
		/// The cast holds because the items source holds only NavigationItem objects; clearing
		/// SelectedItem afterwards removes the row highlight left by the tap.
		/// </summary>
		void OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            var navItem = (NavigationItem)e.Item;
            if (navItem.ItemTappedCommand.CanExecute(e))
            {
                navItem.ItemTappedCommand.Execute(e.Item);
                NavigationList.SelectedItem = null;
            }
        }

        /// <summary>
        /// Each page is created inside its lambda, so every tap pushes a fresh instance rather than
        /// reusing one.
        /// </summary>
        private ObservableCollection<NavigationItem> CreateCells()
        {
            return new ObservableCollection<NavigationItem>
                    {
                        new NavigationItem(AppTextResources.HOME_EXHIBITION_TITLE.ToUpper(), AppTextResources.HOME_EXHIBITION_SUBTITLE.ToUpper(), "exhibition.jpg", new Command(() => MainPage.NavigationPushAsync(this, new ExhibitionPage(), true))),
                       	new NavigationItem(AppTextResources.HOME_BESTOF_TITLE.ToUpper(), AppTextResources.HOME_BESTOF_SUBTITLE.ToUpper(), "bestof.jpg", new Command(() => MainPage.NavigationPushAsync(this, new BestOfFeedPage(),true))),
                        new NavigationItem(AppTextResources.HOME_EVENTS_TITLE.ToUpper(), AppTextResources.HOME_EVENTS_SUBTITLE.ToUpper(), "events.jpg", new Command(() => MainPage.NavigationPushAsync(this, new EventFeedPage(), true))),
						new NavigationItem(AppTextResources.HOME_LOCATION_TITLE.ToUpper(), AppTextResources.HOME_LOCATION_SUBTITLE.ToUpper(), "location.jpg", new Command(() => MainPage.NavigationPushAsync(this, new LocationDetailPage(), true))),
                        new NavigationItem(AppTextResources.HOME_BRIRERO_TITLE.ToUpper(), AppTextResources.HOME_BRIRERO_SUBTITLE.ToUpper(), "brirerovideos.jpg", new Command(() => MainPage.NavigationPushAsync(this, new BrireRoMediaFeedPage(), true)))
                    };
        }
		#endregion
    }
}

/*
 * Loads the event feed for the current short language code and shows each event as a list item
 * whose title and location are upper-cased, with a background image. Tapping an item opens that
 * event's details URI and then clears the list selection. Each refresh reconciles the fetched
 * events with the existing itemList by index, updating, appending and trimming rather than
 * rebuilding it. A backend response failure shows a no-content alert, while any other failure goes
 * to the shared user-exception message.
 */
using System;
using WelveRel.Resources;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Threading.Tasks;
using WelveRel.BusinessLogic;

namespace WelveRel.UIForms.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EventFeedPage :OnlineListContentPage<ViewModel.NavigationItem>
    {
        #region Setup
        /// <summary>
        /// Supplies the NavigationList declared in XAML as the list this page works on.
        /// </summary>
        public override ListView ContentList
        {
            get
            {
                return NavigationList;
            }
        }

        public EventFeedPage()
        {
            InitializeComponent();
            // Runs after InitializeComponent, since ContentList returns NavigationList, which the
            // XAML setup creates.
            InitializePage();
        }

        #endregion

        #region Lifecycle

        protected override void OnAppearing()
        {
            base.OnAppearing();
            DependencyService.Get<IGoogleAnalyticsService>().TrackPageOpen("Event Feed");
        }

        #endregion

        #region List Data

        protected override async Task SecureRefreshContentList()
        {
            try
            {
                string currentLanguage = GlobalizationHelper.GetCurrentLanguageShort();
                var eventFeedData = await BusinessFacade.Instance.GetEventFeed(currentLanguage);
                for (int i = 0; i < eventFeedData.Count; i++)
                {
                    var eventData = eventFeedData[i];

                    // Items already present at this index are updated in place. For example, with
                    // 3 items and 5 events, items 0 to 2 are updated and 2 new ones are appended.
                    if (i < itemList.Count)
                    {
                        var item = itemList[i];
                        item.Title = eventData.title.ToUpper();
                        item.Subtitle = eventData.location_vhs.ToUpper();
                        item.BackgroundURISource = eventData.BackgroundImageUri;
                        // eventData is declared inside the loop, so each command captures its own
                        // event rather than the last one.
                        item.ItemTappedCommand = new Command(() =>
                        {
                            Device.OpenUri(eventData.EventDetailsUri);
                            ContentList.SelectedItem = null;
                        });
                        continue;
                    }

                    itemList.Add(new ViewModel.NavigationItem(
                        eventData.title.ToUpper(),
                        eventData.location_vhs.ToUpper(),
                        eventData.BackgroundImageUri,
                        new Command(() =>
                        {
                            Device.OpenUri(eventData.EventDetailsUri);
                            ContentList.SelectedItem = null;
                        })
                        )
                    );
                }

                // Drops surplus items from the end. For example, with 5 items and 2 events,
                // indexes 4, 3 and 2 are removed in turn.
                while (itemList.Count > eventFeedData.Count)
                {
                    itemList.RemoveAt(itemList.Count - 1);
                }
            }
            catch (Exception e)
            {
                // Any exception, including one from DisplayAlert's caller side, ends the refresh
                // here, leaving itemList as far as it was reconciled.
                if (e is BackendResponseException)
                {
                    await DisplayAlert(AppTextResources.MISC_ERROR, AppTextResources.EVENTS_NO_CONTENT_ERROR, AppTextResources.MISC_OK);
                }
                else
                {
                    await this.ShowGeneralUserExceptionMessage(e);
                }
            }
        }

        #endregion
    }
}

using System; // exceptions
using System.Collections.Generic; // list handling
using System.Linq;
using System.Threading.Tasks; // async keyword support
using Xamarin;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using WelveRel.UIForms.Views;
using WelveRel.Resources;
using WelveRel.BusinessLogic;
using WelveRel.BusinessData;
using WelveRel.ViewModel;

namespace WelveRel.UIForms.Pages {

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyTicketPage : OnlineListContentPage<TicketItem> {

        public override ListView ContentList {
            get { return TicketList; }
        }
        
        public MyTicketPage() {

            InitializeComponent();

            // initialization code:
            InitializePage();

            // set item data template for this content list
            ContentList.ItemTemplate = new TicketItemSelector();

            // add additional listeners
            ScanButton.Clicked += ScanPageButton_Clicked;
            BuyTicketOnlineButton.Clicked += BuyTicketOnlineButton_Clicked;
        }

		private void BuyTicketOnlineButton_Clicked (object sender, EventArgs e) {
			
			try {
				// A failure to open the buy link is only reported to Insights with the URL. The
				// user sees no dialog.
				Device.OpenUri(new Uri(AppTextResources.LOCATION_TICKETS_BUY_URL));
			} catch (Exception ex) {
				var info = new Dictionary<string, string>();
				info.Add ("url", AppTextResources.LOCATION_TICKETS_BUY_URL);
				Insights.Report (ex, info, Insights.Severity.Error);
			}
		}
           
		protected override void OnAppearing() {
			
			base.OnAppearing ();

			DependencyService.Get<IGoogleAnalyticsService>().TrackPageOpen("My Ticket");
		}
        
        void ScanPageButton_Clicked(object sender, EventArgs e) {

            MainPage.NavigationPushAsync(this, new TicketScanPage ());
        }

        protected async override Task SecureRefreshContentList() {
            
            try {

                // remove big spacer cells if possible
                var removalList = new List<TicketItem>();
                // Spacer cells are removed before reuse so that cell index i matches ticket index
                // i.
                foreach (var ticketItem in itemList) {
                    if (ticketItem.CellType == TicketItem.TicketItemCellType.BigSpacerCell) {
                        removalList.Add(ticketItem);
                    }
                }
                foreach (var removalItem in removalList) {
                    itemList.Remove(removalItem);
                }

                // download business data
                var ticketDataList = await BusinessFacade.Instance.GetTicketList();

                // add, and replace existing cells
                for (int i = 0; i < ticketDataList.Count; i++) {
                    var ticketData = ticketDataList[i];
                    // if there are existing cells, use them
                    if (i < itemList.Count) {
                        var ticketItem = itemList[i];
                        ticketItem.TicketId = ticketData.TicketId;
                        // Takes the first 10 characters of DateAdded. A shorter string throws
                        // ArgumentOutOfRangeException, which the catch below reports.
                        ticketItem.DateAdded = ticketData.DateAdded.Substring(0, 10);
                        // Only the cell at index 0 uses the first-ticket layout.
                        ticketItem.CellType = (i == 0) ? TicketItem.TicketItemCellType.FirstTicketCell : TicketItem.TicketItemCellType.TicketCell;
                        ticketItem.ItemTappedCommand = new Command(
                            () => {
                                MainPage.NavigationPushAsync(this, new TicketDetailPage(ticketData));
                                // delete the current selection of the contentList (list of tickets), as no further selection is allowed at this page.
                                ContentList.SelectedItem = null;
                            });
                    }
                        // otherwise add a new cell
                    else {
                        itemList.Add(new TicketItem(
                            ticketData.TicketId, 
                            ticketData.DateAdded.Substring(0, 10),
                            (i == 0) ? TicketItem.TicketItemCellType.FirstTicketCell : TicketItem.TicketItemCellType.TicketCell, 
                            new Command(
                                () => {
                                MainPage.NavigationPushAsync(this, new TicketDetailPage(ticketData));
                                // delete the current selection of the contentList (list of tickets), as no further selection is allowed at this page.
                                ContentList.SelectedItem = null;
                            }))
                        );
                    }
                }

                // remove old content if possible 
                while (itemList.Count > ticketDataList.Count) {
                    // Trims cells left over from a longer previous list.
                    itemList.RemoveAt(itemList.Count - 1);
                }

                // add big spacer at the end
                if (itemList.Count > 0) {
                    // A single big spacer is added only when there are tickets, so an empty list
                    // stays empty.
                    itemList.Add(new TicketItem(null, null, TicketItem.TicketItemCellType.BigSpacerCell, null));
                }

            } catch (Exception e) {
                if (e is BackendResponseException) {
                    await this.DisplayAlert (AppTextResources.MISC_ERROR, AppTextResources.TICKET_NO_CONTENT_ERROR, AppTextResources.MISC_OK);
                } else {
                    await this.ShowGeneralUserExceptionMessage(e);
                }
            
            }

			// when loading is finished show the infoBox if there is content
			if (itemList.Count > 0) {
				infoBox.ShowInfo = true;
				infoBox.TriggerShowInfo ();
			}
        }
    }
}

/*
 * Shows a video feed from the business facade as a list of clip items, reconciling it into the
 * inherited item list in place. On refresh, null feed entries are dropped, existing items are
 * overwritten position by position, new ones are appended and surplus ones are trimmed from the
 * end, so the list matches the feed's order and length. Tapping an item opens that video's direct
 * link and clears the list selection. Backend response failures show a no-content alert, and other
 * exceptions go to the general error message.
 */
namespace WelveRel.UIForms.Pages
{
	using System;
	using System.Linq;
	using System.Threading.Tasks;
	using Xamarin.Forms;
	using Xamarin.Forms.Xaml;
	using WelveRel;
	using WelveRel.BusinessData;
	using WelveRel.BusinessLogic;
	using WelveRel.Resources;
	using WelveRel.UIForms.Views;
	using WelveRel.ViewModel;

	/// <summary>
	/// This page displays brirero media house video feed.
	/// </summary>
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class BrireRoMediaFeedPage : OnlineListContentPage<ClipItem>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="T:WelveRel.UIForms.Pages.BrireRoMediaFeedPage"/> class.
		/// </summary>
		public BrireRoMediaFeedPage()
		{
			this.InitializeComponent();
			this.InitializePage();
		}

		/// <summary>
		/// Gets the content list.
		/// </summary>
		/// <value>The content list.</value>
		public override ListView ContentList { get { return this.ClipList; } }

		/// <summary>
		/// Tracks the page open when the page appears.
		/// </summary>
		protected override void OnAppearing()
		{
			base.OnAppearing();

			DependencyService.Get<IGoogleAnalyticsService>().TrackPageOpen("Brirero Feed");
		}

		/// <summary>
		/// Securely refreshes the content list.
		/// </summary>
		/// <returns>The refresh content list task.</returns>
		protected async override Task SecureRefreshContentList()
		{
			try
			{
				// Dropping nulls before indexing keeps position i in the feed aligned with
				// position i in itemList.
				var backendFeedVideoList = (await BusinessFacade.Instance.GetBrireRoMediaHouseVideoFeed()).Where(video => video != null).ToList();

				for (var i = 0; i < backendFeedVideoList.Count; i++)
				{
					var feedVideoData = backendFeedVideoList[i];
					if (feedVideoData != null)
					{
						var thumbnailArtUri = (feedVideoData.thumbnail_art != null) ? new Uri(feedVideoData.thumbnail_art) : null;
						// Existing items are reused in place; with 3 items and 5 videos, indexes 0
						// to 2 are updated and 3 to 4 are appended.
						if (i < this.itemList.Count)
						{
							var clipItem = this.itemList[i];
							clipItem.Title = (feedVideoData.title != null) ? feedVideoData.title.ToUpper() : string.Empty;
							clipItem.Subtitle = (feedVideoData.description != null) ? feedVideoData.description.ToUpper() : string.Empty;
							clipItem.BackgroundURISource = thumbnailArtUri;
							// The lambda captures feedVideoData declared inside the loop body, so
							// each command opens its own video's link.
							clipItem.ItemTappedCommand = new Command(
								() =>
								{
									Device.OpenUri(feedVideoData.DirectLink);
									this.ContentList.SelectedItem = null;
								});
						}
						else
						{
							this.itemList.Add(
								new ClipItem(
									string.Empty,
									(feedVideoData.title != null) ? feedVideoData.title.ToUpper() : string.Empty,
									(feedVideoData.description != null) ? feedVideoData.description.ToUpper() : string.Empty,
									thumbnailArtUri,
									new Command(
										() =>
										{
											Device.OpenUri(feedVideoData.DirectLink);
											this.ContentList.SelectedItem = null;
										})));
						}
					}
				}

				// Removes leftovers from a longer earlier feed; with 5 items and 3 videos, the
				// last two are removed.
				while (this.itemList.Count > backendFeedVideoList.Count)
				{
					this.itemList.RemoveAt(this.itemList.Count - 1);
				}
			}
			catch (Exception exception)
			{
				// Only backend response errors get the feed-specific no-content message.
				if (exception is BackendResponseException)
				{
					await this.DisplayAlert(AppTextResources.MISC_ERROR, AppTextResources.BRIRERO_VIDEOS_NO_CONTENT_ERROR, AppTextResources.MISC_OK);
				}
				else
				{
					await this.ShowGeneralUserExceptionMessage(exception);
				}
			}
		}
	}
}

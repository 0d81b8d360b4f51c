/*
 * Shows the best-of clip feed as a list. SecureRefreshContentList fetches media records and copies
 * them into itemList by position: it overwrites existing items, appends new ones and trims any
 * extras. Each item's tap and share commands capture that item's own record. The tap command opens
 * a modal video player and the share command opens the share sheet. Sharing sets a flag so that
 * the next OnAppearing skips base.OnAppearing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using WelveRel.Resources;
using WelveRel.UIForms.Views;
using Plugin.Share;
using WelveRel.BusinessData;
using WelveRel.ViewModel;

namespace WelveRel.UIForms.Pages
{
	// A list page that handles the loading of the Best Of content.
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class BestOfFeedPage : OnlineListContentPage<UserClipItem> 
	{
		public override ListView ContentList { get { return ClipList; } }

		/// <summary>
		/// Set by ShareItem and cleared by the next OnAppearing, so only one appearance skips
		/// base.OnAppearing.
		/// </summary>
		bool dontReloadOnAppear = false;

		public BestOfFeedPage()
		{
			InitializeComponent();
			InitializePage();
		}

		protected override void OnAppearing()
		{
			if (dontReloadOnAppear == true)
			{
				// This can happen if we return from a page we opened. 
				// Content should still be valid!
				dontReloadOnAppear = false;
			}
			else
			{
				base.OnAppearing();
			}
			// Tracked on every appearance, even when the base call was skipped.
			DependencyService.Get<IGoogleAnalyticsService>().TrackPageOpen("Best Of");
		}

		protected override async Task SecureRefreshContentList()
		{
			try
			{
				List<MediaData> mediaList = await BusinessFacade.Instance.GetVHSBestOfFeed();
				// Items are matched by index. With 5 existing items and 3 records, the first 3
				// items are overwritten and the loop below removes the last 2. With 2 items and 4
				// records, 2 are overwritten and 2 are appended.
				for (int i = 0; i < mediaList.Count; i++)
				{
					MediaData mediaData = mediaList[i];
					if (itemList.Count > i)
					{
						// We can just update our existing data.
						UserClipItem existingData = itemList[i];
						existingData.Id = mediaData.Id;
						existingData.Title = mediaData.Title.ToUpper();
						existingData.DownloadUrl = null;
						existingData.Background = mediaData.Thumbnail;
						// mediaData is declared inside the loop body, so each command captures its
						// own record rather than the last one.
						existingData.ItemTappedCommand = new Command((item) => PlayVideo(mediaData));
						existingData.OnShareTapped = new Command<object>((item) => ShareItem(mediaData));
						existingData.DateAdded = mediaData.DateAdded;
						existingData.IsPublished = true;
						existingData.CellType = UserClipItem.UserClipItemCellType.ClipCell;
					}
					else
					{
						// We add new data.
						UserClipItem newItem = new UserClipItem(
							mediaData.Id, mediaData.Title.ToUpper(), string.Empty, null, mediaData.Thumbnail, 
							new Command((item) => PlayVideo(mediaData)), null, new Command<object>((item) => ShareItem(mediaData)), null, null,
							mediaData.DateAdded, true, UserClipItem.UserClipItemCellType.ClipCell);
						// Only newly created items get Page assigned here, while reused items keep
						// the Page they already had.
						newItem.Page = this;
						itemList.Add(newItem);
					}
				}
				while (itemList.Count > mediaList.Count)
				{
					// We have more items in our list than in our new data. Remove the excess.
					itemList.RemoveAt(itemList.Count - 1);
				}
			}
			catch (Exception ex)
			{
				// If we dont find a video this experience is new, denote it to the user and stop the usual error reporting
				if (ex is BusinessLogic.BackendResponseException)
				{
					await DisplayAlert(AppTextResources.MISC_ERROR, AppTextResources.BEST_OF_NO_CONTENT_ERROR, AppTextResources.MISC_OK);
				}
				else
				{
					await this.ShowGeneralUserExceptionMessage(ex);
				}
			}
		}

		private async void PlayVideo(MediaData mediaData)
		{
			ContentList.SelectedItem = null;
			try
			{
				// Records whose Source is not Clip are ignored, with no message.
				if (mediaData.Source == MediaSource.Clip)
				{
					if (!string.IsNullOrEmpty(mediaData.StreamURI))
					{
						await Application.Current.MainPage.Navigation.PushModalAsync(new VideoPlayerPage(new Uri(mediaData.StreamURI), TabBarView.TabId.WelveRel));
					}
					else
					{
						await DisplayAlert(AppTextResources.CLIPS_VIEW_NO_STREAM_DIALOG_TITLE, AppTextResources.CLIPS_VIEW_NO_STREAM_DIALOG_TEXT, AppTextResources.MISC_OK);
					}
					// Selection is cleared again after the awaited navigation or alert.
					ContentList.SelectedItem = null;
				}				
			}
			catch (Exception ex)
			{
				await this.ShowGeneralUserExceptionMessage(ex);
			}
		}

		private async void ShareItem(MediaData mediaData)
		{
			if (string.IsNullOrEmpty(mediaData.WebViewURI))
			{
				await DisplayAlert(AppTextResources.MISC_ERROR, AppTextResources.CLIP_SHARE_DIALOG_URL_MISSING, AppTextResources.MISC_OK);
				return;
			}

			try
			{
				// Set before the share sheet opens, so returning from it keeps the current list
				// instead of reloading.
				this.dontReloadOnAppear = true;
				await CrossShare.Current.ShareLink(mediaData.WebViewURI, mediaData.Title);
			}
			catch (Exception ex)
			{
				await this.ShowGeneralUserExceptionMessage(ex);
			}
		}
	}
}

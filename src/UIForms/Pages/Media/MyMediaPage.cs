/*
 * Shows the user's media from the backend as a tappable list and lets the user upload footage,
 * delete or publish an item, share its link, and watch upload progress. SecureRefreshContentList
 * brings the base class's itemList into line with the backend list: it reuses existing rows in
 * place, appends new rows, trims extra ones and adds a trailing spacer row. UploadButton_Clicked
 * picks files, checks the first one, hands it to BusinessFacade with UploadCallback and starts
 * CheckUploading, which polls the upload queue. The uploadQueueCount field and
 * UploadView.IsUploading link the polling loop, the status text and cancelling. UploadButton is
 * hidden while an upload, delete or publish is under way and shown again afterwards.
 */
using WelveRel.BusinessData;
using WelveRel.BusinessLogic;
using WelveRel.BusinessLogic.MediaPicker;
using WelveRel.Resources;
using WelveRel.UIForms.Views;
using WelveRel.ViewModel;
using Plugin.Share;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelveRel.UIForms.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MyMediaPage : OnlineListContentPage<UserClipItem>
	{
		/// <summary>
		/// Set by ShareItem so that the next OnAppearing skips base.OnAppearing once; OnAppearing
		/// clears it again.
		/// </summary>
		bool dontReloadOnAppear = false;
		/// <summary>
		/// Minimum time in milliseconds that the upload view stays up, counted from when
		/// CheckUploading starts.
		/// </summary>
		int minUploadVisible = 1000;
		/// <summary>
		/// Last queue count read from BusinessFacade; UpdateUploadStatus shows this value.
		/// </summary>
		int uploadQueueCount = 0;

		public override ListView ContentList{ get { return ClipList; } }

		public MyMediaPage ()
		{
			InitializeComponent ();

			UploadView.ItemTappedCommand = new Command(CancelUpload);
			// Sets the status text before any upload runs, so it starts at a count of 0.
			UpdateUploadStatus();
			UploadView.IsUploading = false;

			InitializePage ();
			ClipList.ItemTemplate = new ClipItemSelector ();
			UploadButton.Clicked += UploadButton_Clicked;
		}

		protected override void OnAppearing()
		{
			if (dontReloadOnAppear) 
			{
				dontReloadOnAppear = false;
			} else {
				base.OnAppearing ();
			}

			DependencyService.Get<IGoogleAnalyticsService> ().TrackPageOpen ("My Media");
		}

		protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			base.OnPropertyChanged (propertyName);

			// When the empty-list text shows, the button is lifted toward the top. For example,
			// with page Height 600 and button Height 50 the offset is -300 + 50 + 10 = -240.
			if (propertyName == "ShowEmptyListText") 
			{
				if (ShowEmptyListText) {
					UploadButton.TranslationY = -(Height / 2) + UploadButton.Height + 10;
				} else {
					UploadButton.TranslationY = 0;
				}
			}
		}

		protected override async Task SecureRefreshContentList()
		{
			try {
				var medias = await BusinessFacade.Instance.GetFullMediaList ();

				// Spacer rows are removed first so that row i lines up with medias[i]. They are
				// gathered into a separate list because removing them while enumerating itemList
				// would throw.
				List<UserClipItem> spacerList = new List<UserClipItem>();
				foreach(UserClipItem item in itemList)
				{
					if(item.CellType == UserClipItem.UserClipItemCellType.SpacerCell)
						spacerList.Add (item);
				}
				foreach (UserClipItem item in spacerList) {
					itemList.Remove (item);
                }

                for (int i = 0; i < medias.Count; i++)
                {
                    MediaData mediaData = medias[i];

					// An existing row is updated in place and all of its fields and commands are
					// bound again to this media.
					if (i < itemList.Count) {
						UserClipItem item = itemList[i];
						item.Id = mediaData.Id;
						item.Title = mediaData.Title.ToUpper();
						item.DownloadUrl = mediaData.FileURI;
						item.Background = mediaData.Thumbnail;
						// The lambdas capture the loop-local mediaData, so each row acts on its
						// own media. Only clip sources react to a tap; footage rows do nothing.
						item.ItemTappedCommand = new Command(async () =>
						{
							try {
								if (mediaData.Source == MediaSource.Clip) {
									if (!string.IsNullOrEmpty (mediaData.StreamURI)) {
										PlayVideo (new Uri (mediaData.StreamURI));
									} else {
										DisplayAlert (AppTextResources.CLIPS_VIEW_NO_STREAM_DIALOG_TITLE, AppTextResources.CLIPS_VIEW_NO_STREAM_DIALOG_TEXT, AppTextResources.MISC_OK);
									}
						
									ContentList.SelectedItem = null;
								}
							} catch (Exception ex) {
								await this.ShowGeneralUserExceptionMessage (ex);
							}
						});
						item.OnPublishTapped = new Command<object>((tappedItem) =>
						{
							PublishItem(tappedItem as UserClipItem);
						});
						
						// Sharing uses the captured MediaData, not the tapped item, because it
						// needs WebViewURI.
						item.OnShareTapped = new Command<object>((tappedItem) =>
						{
							ShareItem(mediaData);
						});
						
						item.OnDeleteTapped = new Command<object>((tappedItem) =>
						{
							DeleteItem (tappedItem as UserClipItem);
						});
						
						item.DateAdded = mediaData.DateAdded;
						item.IsPublished = mediaData.Published;
						item.CellType = mediaData.Source == MediaSource.Clip ? UserClipItem.UserClipItemCellType.ClipCell : UserClipItem.UserClipItemCellType.FootageCell;
					} else {
						UserClipItem item = new UserClipItem (
							mediaData.Id,
							mediaData.Title.ToUpper (),
							string.Empty,
							mediaData.FileURI,
							mediaData.Thumbnail,
							new Command (async () => {
								try {
									if (mediaData.Source == MediaSource.Clip) {
										if (!string.IsNullOrEmpty (mediaData.StreamURI)) {
											PlayVideo (new Uri (mediaData.StreamURI));
										} else {
											await DisplayAlert (AppTextResources.CLIPS_VIEW_NO_STREAM_DIALOG_TITLE, AppTextResources.CLIPS_VIEW_NO_STREAM_DIALOG_TEXT, AppTextResources.MISC_OK);
										}

										ContentList.SelectedItem = null;
									}
								} catch (Exception ex) {
									await this.ShowGeneralUserExceptionMessage (ex);
								}
							}),
							new Command<object>((tappedItem) =>
								{
									PublishItem(tappedItem as UserClipItem);
								}),
							new Command<object>((tappedItem) =>
								{
									ShareItem(mediaData);
								}),
							null,
							new Command<object>((tappedItem) =>
								{
									DeleteItem(tappedItem as UserClipItem);
								}),
							mediaData.DateAdded,
							mediaData.Published,
							mediaData.Source == MediaSource.Clip ? UserClipItem.UserClipItemCellType.ClipCell : UserClipItem.UserClipItemCellType.FootageCell);
						// Only newly created rows get Page set here.
						item.Page = this;
						itemList.Add (item);
					}
                }
				// Drops rows left over when the backend returns fewer items. For example, 5 rows
				// and 3 medias means the last 2 are removed.
				while (itemList.Count > medias.Count) {
					itemList.RemoveAt (itemList.Count - 1);
				}

				// A spacer is added only to a non-empty list, and the next refresh strips it
				// again.
				if (itemList.Count > 0) {
					itemList.Add(new UserClipItem(
						null,
						null, 
						null,
						null,
						null,
						null,
						null,
						null,
						null,
						null,
						null,
						false, 
						UserClipItem.UserClipItemCellType.SpacerCell));
				}
			} catch (Exception e) {
				if (e is BackendResponseException) {
					await DisplayAlert (AppTextResources.MISC_ERROR, AppTextResources.CLIPS_NO_CONTENT_ERROR + ". " + e.Message, AppTextResources.MISC_OK);
				} else {
					await this.ShowGeneralUserExceptionMessage (e);
				}
			}
			// This runs even after a caught error, so any rows still present from earlier still
			// trigger the info box.
			if (this.itemList.Count > 0) 
			{
				infoBox.ShowInfo = true;
				infoBox.TriggerShowInfo ();
			}
		}

		void PlayVideo(Uri streamUri)
		{
			Application.Current.MainPage.Navigation.PushModalAsync( new VideoPlayerPage(streamUri, TabBarView.TabId.MyMedia ));
		}

		bool ValidateUploadFileSize(MediaFile mediaFile) {
			using (var stream = mediaFile.GetStream ()) {
				// The limit is 200 × 1024 × 1024 bytes, and a file of exactly that length passes.
				return stream.Length <= 209715200L;
			}
		}

		bool ValidateUploadMediaType(MediaData data) {
			return data.ContentType != "UNKNOWN";
		}

		async void UploadButton_Clicked(object sender, EventArgs e) 
		{
			// Hidden while the picker is open, and made visible again on every early return.
			UploadButton.IsVisible = false;

			MediaFile[] mediaFiles = await DependencyService.Get<IMedia>().PickMediasAsync();

			if (mediaFiles == null || mediaFiles.Length == 0)
			{
				UploadButton.IsVisible = true;
				return;
			}
				
			// Only the first picked file is checked and uploaded; any other picked files are
			// ignored.
			if (!ValidateUploadFileSize (mediaFiles [0])) {
				await DisplayAlert (AppTextResources.MISC_ERROR, AppTextResources.FOOTAGE_UPLOAD_TO_BIG_DIALOG_TEXT, AppTextResources.MISC_OK);
				UploadButton.IsVisible = true;
				return;
			}

			try 
			{
				MediaData meta = BusinessDataFactory.GetMediaData(mediaFiles[0]);

				if (!ValidateUploadMediaType (meta)) {
					await DisplayAlert (AppTextResources.MISC_ERROR, AppTextResources.ERROR_5001, AppTextResources.MISC_OK);
					UploadButton.IsVisible = true;
					return;
				}

				// UploadFootage is not awaited; its result arrives through UploadCallback. Polling
				// starts only when no CheckUploading loop is running, so only one loop runs at a
				// time.
				BusinessFacade.Instance.UploadFootage(meta, mediaFiles[0].GetStream(), mediaFiles[0].GetThumbnailStream(), UploadCallback);

				if(!UploadView.IsUploading)
					CheckUploading();				
			}
			catch (Exception exc) 
			{
				if (exc is BackendResponseException) {
					DisplayAlert (AppTextResources.MISC_ERROR, AppTextResources.FOOTAGE_UPLOAD_FAILED_DIALOG_TEXT + ". " + exc.Message, AppTextResources.MISC_OK);
				} else {
					await this.ShowGeneralUserExceptionMessage (exc);
				}
				UploadButton.IsVisible = true;
			}
		}

		async void UploadCallback(Exception error)
		{
			// A null error means success. The list is refreshed in either case and scrolled to its
			// last row, which is the spacer whenever rows exist.
			if (error is BackendResponseException) {
				DisplayAlert (AppTextResources.MISC_ERROR, AppTextResources.FOOTAGE_UPLOAD_FAILED_DIALOG_TEXT + ". " + error.Message, AppTextResources.MISC_OK);
			} else if (error != null) {
				await this.ShowGeneralUserExceptionMessage (error);
			}
			await RefreshContentList (false);
			if (itemList.Count > 0)
				ContentList.ScrollTo (itemList [itemList.Count - 1], ScrollToPosition.End, true);

			// Starts polling again if the earlier loop has already ended while uploads are still
			// queued.
			uploadQueueCount = BusinessFacade.Instance.GetUploadQueueCount ();
			if(!UploadView.IsUploading)
				CheckUploading();	
		}

		void CancelUpload() {
			BusinessFacade.Instance.CancelUpload();
			// Clearing IsUploading ends the CheckUploading loop at its next check, and that loop
			// then shows UploadButton.
			UploadView.IsUploading = false;
			OnPropertyChanged("CancelUpload");
		}

		async void CheckUploading() {
			this.UploadView.IsUploading = true;
			DateTime startTime = DateTime.Now;
			// Polls every 100 ms. Once the queue is empty, the view stays up until at least
			// minUploadVisible ms have passed since the start. For example, if the queue empties
			// after 300 ms, it waits 700 ms more and checks again, and it keeps looping if a new
			// upload was queued meanwhile.
			while (UploadView.IsUploading)
			{
				uploadQueueCount = BusinessFacade.Instance.GetUploadQueueCount ();
				UpdateUploadStatus ();
				await Task.Delay(100);

				if(uploadQueueCount == 0) {
					int dif = (int)(DateTime.Now - startTime).TotalMilliseconds;
					if (dif < minUploadVisible) {
						await Task.Delay (minUploadVisible - dif);
						uploadQueueCount = BusinessFacade.Instance.GetUploadQueueCount ();
					}

					if (uploadQueueCount == 0) {
						UploadView.IsUploading = false;
					}
				}
			}
			UploadButton.IsVisible = true;
		}

		async void DeleteItem(UserClipItem item)
		{
			UploadButton.IsVisible = false;

			// Starts as true so that any path that does not clear it shows the failure dialog.
			bool showDeleteFailed = true;

			var answer = await DisplayAlert(
				AppTextResources.FOOTAGE_DELETE_BUTTON,
				AppTextResources.FOOTAGE_DELETE_CONFIRMATION_DIALOG,
				AppTextResources.MISC_YES,
				AppTextResources.MISC_NO);
			
			if (!answer) {
				UploadButton.IsVisible = true;
				return;
			}
			
			this.ContentList.IsRefreshing = true;

			try
			{
				bool success = await BusinessFacade.Instance.DeleteFootage(item.Id);
				showDeleteFailed = !success;
			}
			catch (Exception exc)
			{
				if (exc is BackendResponseException) {
					showDeleteFailed = true;
				} else {
					// If the general handler returns true, the delete-failed dialog is not shown.
					showDeleteFailed = !await this.ShowGeneralUserExceptionMessage(exc);
				}
			}
				
			if (showDeleteFailed)
				await DisplayAlert(AppTextResources.MISC_ERROR, AppTextResources.FOOTAGE_DELETE_FAILED_DIALOG_TEXT, AppTextResources.MISC_OK);
			
			// The list is refreshed whether or not the delete succeeded.
			await RefreshContentList(false);

			UploadButton.IsVisible = true;
		}

		async void ShareItem(MediaData mediaData)
		{
			if (string.IsNullOrEmpty (mediaData.WebViewURI)) {
				await DisplayAlert (AppTextResources.MISC_ERROR, AppTextResources.CLIP_SHARE_DIALOG_URL_MISSING, AppTextResources.MISC_OK);
				return;
			}

			try {
				// Set before sharing so that coming back from the share sheet does not reload the
				// list. If ShareLink throws, the flag stays set and the next appearance still
				// skips the reload.
				dontReloadOnAppear = true;
				await CrossShare.Current.ShareLink (mediaData.WebViewURI, AppTextResources.CLIP_SHARE_TEXT, null);
			} catch (Exception e) {
				await this.ShowGeneralUserExceptionMessage (e);
			}
		}

		async void PublishItem(UserClipItem item)
		{
			UploadButton.IsVisible = false;

			// Mirrors DeleteItem: a declined prompt restores the button, and any failure path not
			// cleared shows the publish-failed dialog before the refresh.
			bool showPublishFailed = true;

			var answer = await DisplayAlert (AppTextResources.CLIP_PUBLISH_DIALOG_TITLE, AppTextResources.CLIP_PUBLISH_DIALOG_TEXT, AppTextResources.MISC_YES, AppTextResources.MISC_NO);
			if (!answer) {
				UploadButton.IsVisible = true;
				return;
			}

			this.ContentList.IsRefreshing = true;

			try 
			{
				bool success = await BusinessFacade.Instance.PublishClip(item.Id);
				showPublishFailed = !success;
			} 
			catch (Exception exc) 
			{
				if (exc is BackendResponseException) {
					showPublishFailed = true;
				} else {
					showPublishFailed = !await this.ShowGeneralUserExceptionMessage(exc);
				}
			}

			if (showPublishFailed) {
				await DisplayAlert (AppTextResources.MISC_ERROR, AppTextResources.CLIP_PUBLISH_FAILED_DIALOG_TEXT, AppTextResources.MISC_OK);
			}

			await RefreshContentList(false);

			UploadButton.IsVisible = true;
		}

		void UpdateUploadStatus() {
			// Produces text such as "3 " followed by the status resource.
			this.UploadView.UploadStatus = String.Format("{0} {1}", uploadQueueCount, AppTextResources.MY_MEDIA_UPLOAD_STATUS_TEXT);
		}
	}
}

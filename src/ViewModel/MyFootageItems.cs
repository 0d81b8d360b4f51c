/*
 * Extends ClipItem with user footage state: a date, a cell type, publish, share and delete
 * commands, and a save-to-gallery action tied to a download URL. Setting DownloadUrl validates it
 * and, when it parses, installs a command that downloads that URI; otherwise the URL is cleared.
 * NotSavingOrVisible is the flag that SaveToGallery turns off for the length of a download and
 * back on afterwards. Page must be set for the result alerts to appear.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;
using WelveRel.BusinessLogic.MediaDownload;
using WelveRel.Resources;

namespace WelveRel.ViewModel
{
    public class UserClipItem : ClipItem
    {
        protected string _dateAdded;
        protected UserClipItemCellType _cellType;
        protected string _downloadUrl;
        /// <summary>
        /// Used only to show download result alerts; when null, SaveToGallery still downloads but
        /// displays nothing.
        /// </summary>
        private Page _page;
        protected bool notSavingOrVisible;

        public Page Page
        {
            get { return _page; }
            set { _page = value; }
        }

        public string DateAdded
        {
            get { return _dateAdded; }
            set
            {
                _dateAdded = value;
                OnPropertyChanged("DateAdded");
            }
        }

        public string DownloadUrl
        {
            get { return _downloadUrl; }
            set
            {
                _downloadUrl = value;
                Uri downloadUri;
                // RelativeOrAbsolute accepts relative strings such as a bare path as well as
                // absolute ones, so only null or strings that fail both forms take the else
                // branch.
                if (_downloadUrl != null && Uri.TryCreate(_downloadUrl, UriKind.RelativeOrAbsolute, out downloadUri))
                {
                    // The command captures the parsed Uri and overwrites any save command set
                    // earlier, including the one passed to the constructor.
                    OnSaveToGalleryTapped = new Command<object>((item) =>
                    {
                        SaveToGallery(downloadUri);
                    });
                    NotSavingOrVisible = true;
                }
                else
                {
                    // A rejected value is stored as null, so the getter never returns an
                    // unparseable URL.
                    _downloadUrl = null;
                    NotSavingOrVisible = false;
                }
            }
        }

        public UserClipItemCellType CellType
        {
            get { return _cellType; }
            set
            {
                _cellType = value;
                OnPropertyChanged("CellType");
            }
        }

        public enum UserClipItemCellType
        {
            ClipCell,
            FootageCell,
            SpacerCell
        }

        public bool NotSavingOrVisible
        {
            // Both parts must hold: after DownloadUrl is set to null, setting this property to
            // true still reads false because the URL is null.
            get { return notSavingOrVisible && DownloadUrl != null; }
            set
            {
                notSavingOrVisible = value;
                OnPropertyChanged("NotSavingOrVisible");
            }
        }

        public UserClipItem(string id, string title, string subtitle, string downloadUrl,
            ImageSource backgroundImageSource, ICommand itemTapped, Command<object> publishCommand,
            Command<object> shareCommand, Command<object> saveToGalleryCommand, Command<object> deleteCommand,
            string dateAdded, bool published, UserClipItemCellType cellType) : base(id, title, subtitle,
            backgroundImageSource, itemTapped)
        {
            _dateAdded = dateAdded;
            _isPublishingEnabled = true;
            IsPublished = published;
            _OnShareTapped = shareCommand;
            _OnPublishTapped = publishCommand;
            _OnDeleteTapped = deleteCommand;
            _OnSaveToGalleryTapped = saveToGalleryCommand;
            _cellType = cellType;
            // Must come after the command assignment above: with a URL that parses, this setter
            // replaces saveToGalleryCommand with the built-in download command; with null or an
            // unparseable URL the passed command stays.
            DownloadUrl = downloadUrl;
        }

        private Command<object> _OnPublishTapped;

        public Command<object> OnPublishTapped
        {
            get { return _OnPublishTapped; }
            set
            {
                _OnPublishTapped = value;
                OnPropertyChanged("OnPublishTapped");
            }
        }

        private Command<object> _OnShareTapped;

        public Command<object> OnShareTapped
        {
            get { return _OnShareTapped; }
            set
            {
                _OnShareTapped = value;
                OnPropertyChanged("OnShareTapped");
            }
        }

        private Command<object> _OnSaveToGalleryTapped;

        public Command<object> OnSaveToGalleryTapped
        {
            get { return _OnSaveToGalleryTapped; }
            protected set
            {
                _OnSaveToGalleryTapped = value;
                OnPropertyChanged("OnSaveToGalleryTapped");
            }
        }

        private Command<object> _OnDeleteTapped;

        public Command<object> OnDeleteTapped
        {
            get { return _OnDeleteTapped; }
            set
            {
                _OnDeleteTapped = value;
                OnPropertyChanged("OnDeleteTapped");
            }
        }

        private async void SaveToGallery(Uri downloadUri)
        {
            if (downloadUri != null)
            {
                try
                {
                    // Turned off before any await so bound views reflect the save in progress; the
                    // finally block restores it even if the download or an alert throws.
                    NotSavingOrVisible = false;
                    var headerText = GlobalizationHelper.GetText("ABORT_DOWNLOAD_TITLE");
                    var popupText = GlobalizationHelper.GetText("ABORT_DOWNLOAD_TEXT");
                    var buttonText = GlobalizationHelper.GetText("ABORT_DOWNLOAD_BUTTON");

                    // Runs through the IMediaDownloader implementation registered with
                    // DependencyService, which receives the localized texts for its abort prompt.
                    var downloadResult =
                        await
                            DependencyService.Get<IMediaDownloader>()
                                .DownloadVideo(downloadUri, headerText, popupText, buttonText);


                    // A non-null result is treated as failure and null as success.
                    if (downloadResult != null)
                    {
                        if (_page != null)
                        {
                            await _page.DisplayAlert(AppTextResources.MISC_ERROR,
                                AppTextResources.FOOTAGE_DOWNLOAD_FAILED_TEXT, AppTextResources.MISC_OK);
                        }
                    }
                    else
                    {
                        if (_page != null)
                        {
                            // iOS gets its own success message; every other runtime platform gets
                            // the Android text.
                            await _page.DisplayAlert("",
                                (Device.RuntimePlatform.Equals(Device.iOS)) ? AppTextResources.FOOTAGE_DOWNLOAD_OK_TEXT : AppTextResources.FOOTAGE_DOWNLOAD_ANDROID_OK_TEXT,
                                AppTextResources.MISC_OK);
                        }
                    }
                }
                finally
                {
                    NotSavingOrVisible = true;
                }
            }
        }
    }
}

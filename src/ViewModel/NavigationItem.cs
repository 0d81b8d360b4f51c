/*
 * Holds a bindable list entry made of a title, a subtitle, a background image and a tap command.
 * The background can be given as a ready ImageSource, a file name or a URI. The two write-only
 * setters turn a file name or URI into an ImageSource and store it through Background, which
 * raises the change event. Constructors fill the text and command fields directly, so building an
 * item raises no events of its own.
 */
namespace WelveRel.ViewModel
{
    #region using

    using System;
    using System.Windows.Input;

    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    #endregion

    public class NavigationItem : NotifyPropertyImplementation
    {
        #region Members

        #region string title

        private string _title;

        public string Title
        {
            get { return this._title; }
            set
            {
                // string.Equals is ordinal here and treats two nulls as equal, so assigning the
                // same text raises no event.
                if (string.Equals(value, this._title))
                    return;

                this._title = value;
                this.OnPropertyChanged();
            }
        }

        #endregion

        #region string subtitle

        private string _subtitle;

        public string Subtitle
        {
            get { return this._subtitle; }

            set
            {
                if (string.Equals(value, this._subtitle))
                    return;

                this._subtitle = value;
                this.OnPropertyChanged();
            }
        }

        #endregion

        #region ImageSource backgroundImage

        private ImageSource _background;

        public ImageSource Background
        {
            get { return _background; }

            set
            {
                // This is a reference test, so a new ImageSource for the same file still counts as
                // a change and raises the event.
                if (!ReferenceEquals(_background, value))
                {
                    _background = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// This has no getter, so reads go through Background. A null or empty name clears the
        /// image instead of calling FromFile.
        /// </summary>
        public string BackgroundFileSource
        {
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    this.Background = null;
                    return;
                }

                this.Background = ImageSource.FromFile(value);
            }
        }
            public Uri BackgroundURISource
        {
            set
            {
                // A null URI clears the background rather than building a UriImageSource with no
                // address.
                if (value == null)
                {
                    this.Background = null;
                    return;
                }

                this.Background = new UriImageSource { Uri = value };
            }
        }

        #endregion

        #region Command itemTappedCommand
        
        private ICommand _itemTappedCommand;
                
        public ICommand ItemTappedCommand
        {
            get { return this._itemTappedCommand; }
            // There is no equality check here, so assigning the same command again still raises
            // the event.
            set
            {
                this._itemTappedCommand = value;
                this.OnPropertyChanged();
            }
        }

        #endregion
        
        #endregion

        #region Constructors

        public NavigationItem(string title, string subtitle, ImageSource backgroundImageSource, ICommand itemTapped)
        {
            this._title = title;
            this._subtitle = subtitle;
            // The source is stored as given, and null is allowed, which means no image.
            this._background = backgroundImageSource;
            this._itemTappedCommand = itemTapped;
        }

        public NavigationItem(string title, string subtitle, string backgroundImageFileName, ICommand itemTapped)
        {

            this._title = title;
            this._subtitle = subtitle;
            this._itemTappedCommand = itemTapped;

            // Going through the setter reuses the file-name conversion. No handler can be attached
            // yet, so the base OnPropertyChanged returns without raising anything.
            this.BackgroundFileSource = backgroundImageFileName;
        }
        public NavigationItem(string title, string subtitle, Uri backgroundImageURI, ICommand itemTapped)
        {

            this._title = title;
            this._subtitle = subtitle;
            this._itemTappedCommand = itemTapped;

            this.BackgroundURISource = backgroundImageURI;
        }

        #endregion
    }
}

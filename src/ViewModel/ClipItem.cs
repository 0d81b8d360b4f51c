/*
 * Extends a navigation list entry with an identifier and a publish state. The publish state is
 * exposed as two mirrored flags, IsPublished and IsNotPublished. IsPublishingEnabled is derived
 * from a stored enable flag and the unpublished state. Because of these links, every setter that
 * changes the state also raises change events for the dependent properties, so bound views stay in
 * step.
 */
namespace WelveRel.ViewModel
{
    #region using

    using System;
    using System.Windows.Input;

    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    #endregion

    public class ClipItem : NavigationItem
    {
        #region Members
        #region string id

        private string _id;
        public string Id
        {
            get { return _id; }
            set
            {
                _id = value;
                OnPropertyChanged();
            }
        }

        #endregion

        #region bool isPublishingEnabled

        protected bool _isPublishingEnabled;

        public bool IsPublishingEnabled
        {
            // True only when publishing was enabled and the item is unpublished. For example,
            // enabled true and published true reads false, and enabled true and published false
            // reads true.
            get { return this._isPublishingEnabled && this.IsNotPublished; }
            set
            {
                this._isPublishingEnabled = value;
                this.OnPropertyChanged();
            }
        }

        #endregion

        #region bool isPublished

        /// <summary>
        /// Items count as published until told otherwise, so by default IsPublishingEnabled is
        /// false.
        /// </summary>
        protected bool _isPublished = true;
        
        public bool IsPublished
        {
            get { return this._isPublished; }
            set
            {
                this._isPublished = value;
                this.OnPropertyChanged();
                // Both derived properties read _isPublished, so without these events anything
                // bound to them would keep showing stale values.
                this.OnPropertyChanged("IsNotPublished");
                this.OnPropertyChanged("IsPublishingEnabled");
            }
        }

        #endregion

        #region bool isNotPublished

        public bool IsNotPublished
        {
            get { return !this.IsPublished; }
            set
            {
                // This goes through the IsPublished setter, which already raises IsPublished and
                // IsNotPublished. The two calls below raise them again, so listeners get each
                // notification twice.
                this.IsPublished = !value;
                this.OnPropertyChanged("IsPublished");
                this.OnPropertyChanged();
            }
        }

        #endregion

        #endregion

        #region Constructors
        public ClipItem(string id, string title, string subtitle, ImageSource backgroundImageSource, ICommand itemTapped) : 
                    base(title, subtitle, backgroundImageSource, itemTapped)
        {
            // Fields are assigned directly, so no change events fire while building. Every
            // constructor starts the item as published with publishing disabled.
            _id = id;
            this._isPublishingEnabled = false;
            this._isPublished = true;
        }

        public ClipItem(string id, string title, string subtitle, string backgroundImageFileName, ICommand itemTapped) :
                    base(title, subtitle, backgroundImageFileName, itemTapped)
        {
            _id = id;
            this._isPublishingEnabled = false;
            this._isPublished = true;
        }
        public ClipItem(string id, string title, string subtitle, Uri backgroundImageURI, ICommand itemTapped) : 
                        base(title, subtitle, backgroundImageURI, itemTapped)
        {
            _id = id;
            this._isPublishingEnabled = false;
            this._isPublished = true;
        }
        #endregion
    }
}

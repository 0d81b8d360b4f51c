/*
 * Shows a single image in a modal page; tapping the custom back button closes the modal and
 * reselects the media tab passed in at construction.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Octane.Xam.VideoPlayer;
using FFImageLoading.Forms;
using WelveRel.UIForms.Views;

namespace WelveRel.UIForms.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ImageViewerPage : ContentPage
    {
        bool _IsLoading;
        public bool IsLoading {
            get { return _IsLoading; }
            set 
            {
                // The change notification lets bindings on this page, whose binding context is the
                // page itself, pick up the new loading state.
                _IsLoading = value;
                OnPropertyChanged("IsLoading");
            }
        }
        TabBarView.TabId BackMediaTabId;
        public ImageViewerPage(ImageSource source, TabBarView.TabId backMediaTabId)
        {
            InitializeComponent();
            BindingContext = this;
            BackMediaTabId = backMediaTabId;
            image.Source = source;

            TapGestureRecognizer backTapRecognizer = new TapGestureRecognizer();
            backTapRecognizer.Tapped += (sender, e) => {
                Back();
            };
            this.customBackButton.GestureRecognizers.Add(backTapRecognizer);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            DependencyService.Get<IGoogleAnalyticsService>().TrackPageOpen("Image View");
        }

        /// <summary>
        /// The pop is not awaited, so the stored tab is selected on the main page without waiting
        /// for the modal to close.
        /// </summary>
        void Back() {
            Application.Current.MainPage.Navigation.PopModalAsync();
            (Application.Current.MainPage as MainPage).TabBarView_TabPressed(this, BackMediaTabId);
        }
    }
}

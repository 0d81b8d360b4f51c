/*
 * Shows an XAML-defined page and reports each appearance to an analytics service under the name
 * "Exhibition".
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelveRel.UIForms.Pages 
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExhibitionPage : ContentPage
    {
        public ExhibitionPage() 
        {
            InitializeComponent ();
        }

        protected override void OnAppearing() {
            base.OnAppearing ();
            // Runs on every appearance, not once at construction, so navigating back here records
            // another page open.
            DependencyService.Get <IGoogleAnalyticsService> ().TrackPageOpen ("Exhibition");
        }
    }
}

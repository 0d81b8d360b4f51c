/*
 * Shows a tappable navigation list that holds one entry, which opens the QR code scanner. The
 * constructor fills the list and subscribes the tap handler. Each appearance reports a "Specials"
 * page-open to the analytics service resolved through DependencyService.
 */
using WelveRel.Resources;
using WelveRel.ViewModel;
using System;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelveRel.UIForms.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExtrasPage : ContentPage
    {
        public ExtrasPage()
        {
            InitializeComponent();
            NavigationList.ItemsSource = CreateCells();
            NavigationList.ItemTapped += OnItemTapped;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            DependencyService.Get<IGoogleAnalyticsService>().TrackPageOpen("Specials");
        }

        private void OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            var cell = (NavigationItem)e.Item;
            // The selection is cleared only when the command runs, so the row can be tapped again.
            // A tap whose command refuses leaves the row selected.
            if (cell.ItemTappedCommand.CanExecute(e))
            {
                cell.ItemTappedCommand.Execute(e.Item);
                NavigationList.SelectedItem = null;
            }
        }

        private ObservableCollection<NavigationItem> CreateCells()
        {
            ObservableCollection<NavigationItem> menu = new ObservableCollection<NavigationItem>();


            // The texts are upper-cased from resources, and the command builds a fresh scanner
            // page on every tap.
            menu.Add(new NavigationItem(AppTextResources.EXTRAS_URL_SCAN_BUTTON.ToUpper(), AppTextResources.EXTRAS_URL_SCAN_TEXT.ToUpper(), "qrscanner.jpg", new Command(() =>
            {
                MainPage.NavigationPushAsync(this, new QRCodeScanPage(), true);
            })));

            return menu;
        }

    }
}

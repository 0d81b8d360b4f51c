/*
 * Shows a page offering three ways forward: login, scanning or account creation. Each button
 * pushes its own page through MainPage.NavigationPushAsync, and every appearance is reported to an
 * analytics service from the DependencyService.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelveRel.UIForms.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RegisterOrLoginPage : ContentPage
    {
        public RegisterOrLoginPage()
        {
            InitializeComponent();
            // The buttons exist only after InitializeComponent builds the XAML, so the handlers
            // must be attached after it.
            LoginButton.Clicked += LoginButton_Clicked;
            ScanButton.Clicked += ScanButton_Clicked;
            RegisterButton.Clicked += RegisterButton_Clicked;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // OnAppearing also runs when a pushed page is popped back, so each return here is
            // tracked again.
            DependencyService.Get<IGoogleAnalyticsService>().TrackPageOpen("Register Or Login");
        }

        private void RegisterButton_Clicked(object sender, EventArgs e)
        {
            MainPage.NavigationPushAsync(this, new CreateAccountPage(null), true);
        }

        private void ScanButton_Clicked(object sender, EventArgs e)
        {
            MainPage.NavigationPushAsync(this, new RegisterScanPage(), true);
        }

        private void LoginButton_Clicked(object sender, EventArgs e)
        {
            MainPage.NavigationPushAsync(this, new LoginPage(-1), true);
        }
    }
}

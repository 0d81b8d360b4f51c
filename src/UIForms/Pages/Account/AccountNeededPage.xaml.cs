/*
 * Shows a page asking the user to log in: each time it appears it records a page-open event
 * through an analytics service, and its login handler switches the main page's tab bar to the
 * Account tab.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelveRel.UIForms.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AccountNeededPage : ContentPage
    {
        public AccountNeededPage ()
        {
            InitializeComponent ();
        }

        protected override void OnAppearing(){
            base.OnAppearing();
            DependencyService.Get<IGoogleAnalyticsService>().TrackPageOpen("Login Needed");
        }

        /// <summary>
        /// Requires the application's main page to be a MainPage, since the as-cast yields null for
        /// any other root page.
        /// </summary>
        public void OnLoginButtonTapped(object sender, EventArgs ea){
            (Application.Current.MainPage as MainPage).TabBarView_TabPressed(this, WelveRel.UIForms.Views.TabBarView.TabId.Account);
        }
    }
}

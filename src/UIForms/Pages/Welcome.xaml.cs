/*
 * Welcome screen without a navigation bar: it logs each appearance to analytics and passes login
 * and guest taps to Action fields that callers assign.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelveRel
{
	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class Welcome : ContentPage
	{
	    /// <summary>
	    /// Empty defaults mean a tap before a caller assigns an action does nothing instead of
	    /// throwing.
	    /// </summary>
	    public Action GuestButtonAction = () => { };
	    public Action RegisterButtonAction = () => { };
	    public Action LoginButtonAction = () => { };
		
		public Welcome ()
		{
			InitializeComponent ();
            NavigationPage.SetHasNavigationBar (this, false);
            LoginButton.Clicked += LoginButton_Clicked;
            GuestButton.Clicked += GuestButton_Clicked;
		}

        async void GuestButton_Clicked (object sender, EventArgs e)
        {
            GuestButtonAction();
        }

	    protected override void OnAppearing ()
	    {
	        base.OnAppearing ();
	        // Runs on each appearance, so coming back to this page tracks it again.
	        DependencyService.Get<IGoogleAnalyticsService>().TrackPageOpen ("Welcome");
	    }

        void LoginButton_Clicked (object sender, EventArgs e)
        {
            LoginButtonAction ();
        }

	}
}

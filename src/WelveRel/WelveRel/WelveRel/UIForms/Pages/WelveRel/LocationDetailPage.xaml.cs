using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelveRel.UIForms.Pages
{
	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class LocationDetailPage : ContentPage
	{
		#region Constructors

		public LocationDetailPage()
		{
			InitializeComponent();
		}
		#endregion
	}
}

/*
 * Code-behind that only loads the compiled XAML layout for this view.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace WelveRel.UIForms.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class FootageView : ContentView
	{
		public FootageView ()
		{
			InitializeComponent ();
		}
	}
}

/*
 * List cell that sets its background image from the bound NavigationItem's Background.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelveRel.UIForms.Views
{
	using ViewModel;

	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class NavigationCell : ViewCell
	{
		public NavigationCell()
		{
			InitializeComponent();
		}

		protected override void OnBindingContextChanged()
		{
			var item = BindingContext as NavigationItem;

			// Other or null binding contexts keep the previous image source.
			if(item != null)
				this.backgroundImage.Source = item.Background;

			base.OnBindingContextChanged();
		}
	}
}

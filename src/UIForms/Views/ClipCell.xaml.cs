/*
 * A list cell whose background image follows the Background of the NavigationItem it is bound to,
 * refreshed each time its binding context changes.
 */
using WelveRel.ViewModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelveRel.UIForms.Views
{
    [XamlCompilation (XamlCompilationOptions.Compile)]
    public partial class ClipCell : ViewCell
    {
        public ClipCell()
        {
			InitializeComponent ();
        }

		protected override void OnBindingContextChanged()
		{
			var item = (BindingContext as NavigationItem);
			// A null context or any non-NavigationItem leaves the image unchanged.
			if(item == null)
				return;
			
			backgroundImage.Source = item.Background;

			base.OnBindingContextChanged();
		}
    }
}

/*
 * A list cell whose content comes from XAML compiled at build time.
 */
using FFImageLoading.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace WelveRel.UIForms.Views
{                                                                             
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FootageCell : ViewCell
    {
		public FootageCell ()
		{
            // Builds the XAML-declared views; without this call the cell stays empty.
            InitializeComponent();
        }
    }
}

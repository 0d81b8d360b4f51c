/*
 * Declares an empty content page whose constructor does nothing.
 */
using Xamarin.Forms;

namespace WelveRel.UIForms.Pages
{
    public class GoogleSignInPage : ContentPage
    {
        public GoogleSignInPage()
        {
        }
    }
}

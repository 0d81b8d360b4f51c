/*
 * Declares an empty free-list view model and a FreeListItem that forwards its five constructor
 * arguments unchanged to ClipItem.
 */
using Xamarin.Forms;

namespace WelveRel.ViewModel
{
    public class HomepageFreeListViewModel
    {
    }

    public class FreeListItem : ClipItem
    {
        public FreeListItem(string id, string title, string subtitle, ImageSource backgroundImageSource,
            Command<object> itemTapped)
            : base(id, title, subtitle, backgroundImageSource, itemTapped)
        {
        }
    }
}

/*
 * Declares homepage item types that each subclass ClipItem and pass their id, title, subtitle,
 * background image and tap command straight to the base constructor, adding no state or behaviour.
 * The collection view model class has no members.
 */
using WelveRel.Resources;
using Xamarin.Forms;

namespace WelveRel.ViewModel
{
    public class HomepageFeaturedClipsCollectionViewModel
    {
    }

    /// <summary>
    /// Each constructor below forwards its five arguments in the same order, so a change to the
    /// ClipItem constructor signature must be mirrored in all four item classes.
    /// </summary>
    public class HomepageLimitedTimeOfferItem : ClipItem
    {
        public HomepageLimitedTimeOfferItem(string id, string title, string subtitle, ImageSource backgroundImageSource,
            Command<object> itemTapped) : base(id, title, subtitle, backgroundImageSource, itemTapped)
        {
        }
    }

    public class NewReleaseItem : ClipItem
    {
        public NewReleaseItem(string id, string title, string subtitle, ImageSource backgroundImageSource,
            Command<object> itemTapped) : base(id, title, subtitle, backgroundImageSource, itemTapped)
        {
        }
    }

    public class FeaturedClipItem : ClipItem
    {
        public FeaturedClipItem(string id, string title, string subtitle, ImageSource backgroundImageSource,
            Command<object> itemTapped) : base(id, title, subtitle, backgroundImageSource, itemTapped)
        {
        }
    }

    public class FeaturedFreeListItem : ClipItem
    {
        public FeaturedFreeListItem(string id, string title, string subtitle, ImageSource backgroundImageSource,
            Command<object> itemTapped)
            : base(id, title, subtitle, backgroundImageSource, itemTapped)
        {
        }
    }
}

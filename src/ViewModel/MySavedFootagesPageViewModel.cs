/*
 * Declares a section type that forwards its id, title and clip item collection unchanged to
 * ClipSection.
 */
using System.Collections.ObjectModel;

namespace WelveRel.ViewModel
{
    public class MySavedFootagesSectionItem : ClipSection
    {
        public MySavedFootagesSectionItem(string id, string title, ObservableCollection<ClipItem> items):base(id, title, items)
        {
        }
    }
}

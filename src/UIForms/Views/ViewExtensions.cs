/*
 * Walks up an element's Parent chain to find the nearest enclosing Page.
 */
using Xamarin.Forms;

namespace WelveRel.UIForms.Views {
    public static class ViewExtensions {
        public static Page GetParentPage(this VisualElement element) {
            if (element != null) {
                Element ancestor = element.Parent;
                // The element itself is never tested. It yields null when no ancestor is a Page.
                while (ancestor != null) {
                    if (ancestor is Page)
                        return ancestor as Page;
                    ancestor = ancestor.Parent;
                }
            }
            return null;
        }
    }
}

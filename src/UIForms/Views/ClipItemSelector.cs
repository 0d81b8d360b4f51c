/*
 * Picks the cell template for each clip list item. A UserClipItem is mapped by its CellType to a
 * clip, footage or spacer template. Any other item gets no template.
 */
using Xamarin.Forms;

using WelveRel.ViewModel;

namespace WelveRel.UIForms.Views {
    class ClipItemSelector : DataTemplateSelector {
        private readonly DataTemplate clipCellTemplate;
        private readonly DataTemplate footageCellTemplate;
        private readonly DataTemplate spacerCellTemplate;

        /// <summary>
        /// The templates are built once here, and the same instances are handed back for every
        /// item.
        /// </summary>
        public ClipItemSelector() {
            clipCellTemplate = new DataTemplate(typeof(ClipCell));
            footageCellTemplate = new DataTemplate(typeof(FootageCell));
            spacerCellTemplate = new DataTemplate(typeof(SpacerCell));
        }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container) {
            if (item is UserClipItem) {
                UserClipItem clipItem = item as UserClipItem;

                if (clipItem == null)
                    return null;

                switch (clipItem.CellType) {

                    case UserClipItem.UserClipItemCellType.ClipCell:
                        return clipCellTemplate;
                    case UserClipItem.UserClipItemCellType.FootageCell:
                        return footageCellTemplate;
                    // Any CellType other than ClipCell or FootageCell falls through to the spacer.
                    default:
                        return spacerCellTemplate;
                }
            }
            // A null item or a non-UserClipItem object ends here with a null template.
            return null;
        }

    }
}

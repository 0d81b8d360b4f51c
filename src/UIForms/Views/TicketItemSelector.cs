/*
 * Chooses the cell template for each ticket list item from its CellType: the first-ticket cell, an
 * ordinary ticket cell, a big spacer or a plain spacer. The constructor creates the four templates
 * once, and all items share them.
 */
using Xamarin.Forms;

using WelveRel.ViewModel;

namespace WelveRel.UIForms.Views {
    class TicketItemSelector : DataTemplateSelector {
        private readonly DataTemplate ticketCellFirstTemplate;
        private readonly DataTemplate ticketCellTemplate;
        private readonly DataTemplate spacerCellTemplate;
        private readonly DataTemplate bigSpacerCellTemplate;

        public TicketItemSelector() {
            ticketCellFirstTemplate = new DataTemplate(typeof(TicketCellFirst));
            ticketCellTemplate = new DataTemplate(typeof(TicketCell));
            spacerCellTemplate = new DataTemplate(typeof(SpacerCell));
            bigSpacerCellTemplate = new DataTemplate(typeof(BigSpacerCell));
        }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container) {
            TicketItem ticketItem = item as TicketItem;

            // A null item, or any object that is not a TicketItem, gets no template.
            if (ticketItem == null) {
                return null;
            }

            switch (ticketItem.CellType) {

                case TicketItem.TicketItemCellType.FirstTicketCell:
                    return ticketCellFirstTemplate;
                case TicketItem.TicketItemCellType.TicketCell:
                    return ticketCellTemplate;
                case TicketItem.TicketItemCellType.BigSpacerCell:
                    return bigSpacerCellTemplate;
                // Every other CellType value falls back to the plain spacer.
                default:
                    return spacerCellTemplate;
            }        
        }
    }
}

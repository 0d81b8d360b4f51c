/*
 * Describes a ticket row: its id, the date it was added as text, and a cell type that chooses the
 * row's layout. The base title and subtitle are passed as empty strings. The empty background file
 * name leaves Background null.
 */
namespace WelveRel.ViewModel
{
    #region using

    using System.Windows.Input;

    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    #endregion

    public class TicketItem : NavigationItem
    {
        #region Nested Types

        /// <summary>
        /// Values are fixed explicitly, so anything that stores or compares them as numbers keeps 0
        /// to 3.
        /// </summary>
        public enum TicketItemCellType
        {
            FirstTicketCell  = 0,
            TicketCell       = 1,
            SpacerCell       = 2,
            BigSpacerCell    = 3
        }

        #endregion

        #region Members

        #region string ticketId

        /// <summary>
        /// This field is public, so writing it directly skips the property setter and raises no
        /// change event.
        /// </summary>
        public string _ticketId;

        public string TicketId
        {
            get { return _ticketId; }

            set
            {
                _ticketId = value;
                this.OnPropertyChanged();
            }
        }

        #endregion

        #region string dateAdded

        public string _dateAdded;

        public string DateAdded
        {
            get { return _dateAdded; }

            set
            {
                _dateAdded = value;
                this.OnPropertyChanged();
            }
            
        }

        #endregion

        #region bool isFirst

        public bool _isFirst;

        #endregion

        #region TicketItemCellType cellType

        /// <summary>
        /// The default applies only to subclasses or reflection paths, because the constructor
        /// always assigns the value passed in.
        /// </summary>
        public TicketItemCellType _cellType = TicketItemCellType.TicketCell;

        public TicketItemCellType CellType
        {
            get { return _cellType; }

            set
            {
                _cellType = value;
                this.OnPropertyChanged();
            }

        }

        #endregion

        #endregion

        #region Constructors


        /// <summary>
        /// Fields are assigned directly, so construction raises no change events. A ticket
        /// therefore needs the caller to supply its cell type, such as FirstTicketCell for the top
        /// row.
        /// </summary>
        public TicketItem(string ticketId, string dateAdded, TicketItem.TicketItemCellType cellType, ICommand itemTapped) : base(string.Empty, string.Empty, string.Empty, itemTapped)
        {
            _ticketId = ticketId;
            _dateAdded = dateAdded;
            _cellType = cellType;
        }



        #endregion

    }
}

/*
 * Loads navigation items from an online source into a ListView that a subclass supplies.
 * InitializePage binds that list to the shared itemList, hooks up tap handling and turns on
 * pull-to-refresh. Both appearing and pulling call RefreshContentList. That method lets the
 * subclass fill itemList in SecureRefreshContentList, then decides whether to show the empty-list
 * text. A lone spacer cell counts as empty, and exceptions are shown through the general message.
 */
using WelveRel.ViewModel;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace WelveRel.UIForms.Pages
{
    public abstract class OnlineListContentPage<T> : OnlineContentPage where T: NavigationItem
    {
        /// <summary>
        /// Bound as ItemsSource; subclasses fill it, and RefreshContentList may remove a lone
        /// spacer cell from it.
        /// </summary>
        protected ObservableCollection<T> itemList = new ObservableCollection<T>();

        public OnlineListContentPage()
        {
        }

        public void InitializePage()
		{
            // If the subclass's ContentList is still null here, none of the wiring happens.
            ListView refreshList = this.ContentList;

            if (refreshList != null)
            {
                refreshList.IsPullToRefreshEnabled = true;

                refreshList.ItemTapped += OnItemTapped;
                refreshList.ItemsSource = this.itemList;

                // A pull passes false, so IsLoading stays false during it.
                refreshList.RefreshCommand = new Command(async () => { await this.RefreshContentList(false); });
            }
		}

        public abstract ListView ContentList { get; }
        protected abstract Task SecureRefreshContentList();

		protected override void OnAppearing()
        {
            base.OnAppearing();

            // Reloads on every appearance with IsLoading set to true.
            this.RefreshContentList(true);
        }

        protected async Task RefreshContentList(bool showLoading)
        {
            this.IsLoading = showLoading;
            this.ShowEmptyListText = false;

            try
            {
                await SecureRefreshContentList();

                if (this.itemList.Count <= 0)
                {
                    this.ShowEmptyListText = true;
                }
                else if (this.itemList.Count == 1)
                {
                    // With a single spacer cell, such as one UserClipItem spacer, the cell is
                    // removed and the empty text shown. A single item of any other kind leaves
                    // ShowEmptyListText false, as set above.
                    T item = this.itemList[0];

                    if (item is UserClipItem && (item as UserClipItem).CellType == UserClipItem.UserClipItemCellType.SpacerCell)
                    {
                        this.itemList.RemoveAt(0);
                        this.ShowEmptyListText = true;
                    }
                    else if (item is TicketItem && (item as TicketItem).CellType == TicketItem.TicketItemCellType.SpacerCell)
                    {
                        this.itemList.RemoveAt(0);
                        this.ShowEmptyListText = true;
                    }
                }
                else
                {
                    this.ShowEmptyListText = false;
                }
            }
            catch (System.Exception e)
            {
                // The failure counts as an empty list. Execution then continues below, so the
                // loading state is still cleared.
                this.ShowEmptyListText = true;

                await this.ShowGeneralUserExceptionMessage(e);
            }

            this.IsLoading = false;

            // Stops the pull-to-refresh indicator on both the success and the failure path.
            this.ContentList.IsRefreshing = false;
        }

        protected virtual void OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            T item = e.Item as T;
            // CanExecute receives the event args, while Execute receives the tapped item itself.
            if (item.ItemTappedCommand != null && item.ItemTappedCommand.CanExecute(e)) 
            {
                item.ItemTappedCommand.Execute(e.Item);

                this.ContentList.SelectedItem = null;
            }

            // Clears the selection whether or not a command ran.
            this.ContentList.SelectedItem = null;
        }
    }
}

/*
 * Hosts a five-tab shell: a custom header with a title and a back button, a content area that is
 * swapped per tab, and a tab bar. BuildTabsContent creates one root page per tab and picks the
 * account-related pages by whether credentials exist. On other platforms the root pages sit in a
 * list and are shown through pageView; on iOS each is wrapped in a container stacked in IOSLayout,
 * and a tab switch slides the new container in. Pushes, back presses, tab switches and the root
 * stacks' Pushed/Popped events lead to PageChanging, which sets the header title and back-button
 * visibility. BuildTabsContent must run before tab presses or back navigation, because only it
 * fills the tab lists and root pages.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using WelveRel.UIForms.Views;
using WelveRel.UIForms.Pages;

namespace WelveRel
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MainPage : ContentPage
	{
		/// <summary>
		/// Message name sent through MessagingCenter after a tab switch, carrying the page now
		/// shown, which is the current page for a navigation tab.
		/// </summary>
		public const string TAB_CHANGED_MESSAGE = "CurrentTabChanged";
		/// <summary>
		/// Length in milliseconds of the iOS slide animation between tabs.
		/// </summary>
		public const int SwitchTime = 250;

		public string HeaderTitle
		{
			get { return customTitle.Text; }
			set { customTitle.Text = value; }
		}

		public bool HasBackButton
		{
			get { return customBackButton.IsVisible; }
			set { customBackButton.IsVisible = value; }
		}

		/// <summary>
		/// iOS only: one container per tab in tab order (0 home, 1 media, 2 account, 3 ticket, 4
		/// extras), indexed by the value chosen in TabBarView_TabPressed. The constructor creates
		/// either this list or Children, never both.
		/// </summary>
		private List<PageViewContainer> ChildreniOS;
		/// <summary>
		/// Non-iOS counterpart holding the tab root pages in the same order; a tab is shown by
		/// assigning it to pageView.Content.
		/// </summary>
		private List<Page> Children;
		private TabBarView.TabId currentTab;
		protected NavigationPage WelveRelRootPage;
		protected NavigationPage ExtrasRootPage;
		protected Page MyMediaRootPage;
		protected NavigationPage AccountRootPage;
		protected Page TicketsRootPage;

		/// <summary>
		/// Last constructed MainPage, used by the static NavigationPushAsync, which throws when it
		/// is unset.
		/// </summary>
		protected static MainPage instance;

		public MainPage()
		{
			InitializeComponent();
			NavigationPage.SetHasNavigationBar(this, false);

			if (Device.RuntimePlatform == Device.iOS)
			{
				ChildreniOS = new List<PageViewContainer>();
			}
			else 
			{
				Children = new List<Page>();
				pageView.PropertyChanged += (s, e) =>
				{
					if (e.PropertyName.Equals(PageViewContainer.ContentProperty.PropertyName))
					{
						PageChanged();
					}
				};
			}

			instance = this;
			TapGestureRecognizer back = new TapGestureRecognizer();
			back.Tapped += BackButton_Tapped;
			customBackButton.GestureRecognizers.Add(back);
			tabBarView.TabPressed += TabBarView_TabPressed;
		}

		protected override void OnSizeAllocated(double width, double height)
		{
			base.OnSizeAllocated(width, height);
			// Reapplies currentTab after layout so the tab bar reflects the selected tab at the
			// new size.
			tabBarView.SetToTab(currentTab);
		}

		public static void NavigationPushAsync(VisualElement caller, Page page, bool animated = true)
		{
			NavigationPage.SetHasNavigationBar(page, false);
			if (instance != null)
			{
				// The header is set before the push, so it shows the pushed page's title and,
				// since that page is not the stack root, the back button.
				NavigationPage currentNavPage = instance.GetCurrentNavigationPage();
				instance.PageChanging(currentNavPage, page);
				currentNavPage.PushAsync(page, animated);
			}
			else {
				throw new System.Exception("MainPage instance is not set");
			}
		}

		public void BuildTabsContent(bool showAsLoggedIn, TabBarView.TabId tab)
		{
			WelveRelRootPage = CreateNavigationPage(null, new WelveRelPage());
			ExtrasRootPage = CreateNavigationPage(null, new ExtrasPage());

			// Logged in, the account, media and ticket tabs get navigable pages; otherwise account
			// shows login or registration and the other two are plain placeholder pages with no
			// navigation stack.
			if (BusinessFacade.Instance.GetCredentials() != null)
			{
				// Passing the previous root unhooks its Pushed/Popped handlers, so a replaced
				// stack no longer drives the header.
				AccountRootPage = CreateNavigationPage(AccountRootPage, new EditAccountPage());
				MyMediaRootPage = CreateNavigationPage(MyMediaRootPage, new MyMediaPage());
				TicketsRootPage = CreateNavigationPage(TicketsRootPage, new MyTicketPage());
			}
			else
			{
				AccountRootPage = CreateNavigationPage(AccountRootPage, new RegisterOrLoginPage());
				MyMediaRootPage = new AccountNeededPage();
				TicketsRootPage = new AccountNeededPage();
			}

			UpdatePageTitles();
			UpdateTabTitles();

			if (Device.RuntimePlatform == Device.iOS)
			{
				// With pageView removed, the tab container added below becomes the last child,
				// which GetCurrentNavigationPage treats as the visible tab.
				IOSLayout.Children.Remove(pageView);

				ChildreniOS.Clear();
				WrapPageForiOS(WelveRelRootPage);
				WrapPageForiOS(MyMediaRootPage);
				WrapPageForiOS(AccountRootPage);
				WrapPageForiOS(TicketsRootPage);
                WrapPageForiOS(ExtrasRootPage);

                // Only Account can be opened directly here; every other requested tab shows home.
                // Index 2 matches the wrap order above.
                if (tab == TabBarView.TabId.Account)
				{
					IOSLayout.Children.Add(ChildreniOS[2]);
					tabBarView.SetToTab(TabBarView.TabId.Account);
					FakePageChanging(ChildreniOS[2].Content);
				}
				else 
				{
					IOSLayout.Children.Add(ChildreniOS[0]);
					tabBarView.SetToTab(TabBarView.TabId.WelveRel);
					FakePageChanging(ChildreniOS[0].Content);
				}
			}
			else 
			{
				Children.Clear();
				Children.Add(WelveRelRootPage);
				Children.Add(MyMediaRootPage);
				Children.Add(AccountRootPage);
				Children.Add(TicketsRootPage);
                Children.Add(ExtrasRootPage);

				if (tab == TabBarView.TabId.Account)
				{
					pageView.Content = AccountRootPage;
					tabBarView.SetToTab(TabBarView.TabId.Account);
				}
				else 
				{
					pageView.Content = WelveRelRootPage;
					tabBarView.SetToTab(TabBarView.TabId.WelveRel);
				}

				FakePageChanging(pageView.Content);
			}

			// TabBarView_TabPressed compares against this value to tell a switch from a reselect
			// of the same tab.
			currentTab = tab;

			// Gives every root page the content area's current bounds, including tabs not yet
			// shown.
			WelveRelRootPage.Layout(pageView.Bounds);
			MyMediaRootPage.Layout(pageView.Bounds);
			AccountRootPage.Layout(pageView.Bounds);
			TicketsRootPage.Layout(pageView.Bounds);
            ExtrasRootPage.Layout(pageView.Bounds);

            PageChanged();
		}

		protected void UpdatePageTitles()
		{
			AccountRootPage.Title = WelveRel.Resources.AppTextResources.TABNAME_ACCOUNT.ToUpper();
			WelveRelRootPage.Title = WelveRel.Resources.AppTextResources.TABNAME_HOME.ToUpper();
			MyMediaRootPage.Title = WelveRel.Resources.AppTextResources.TABNAME_MYMEDIA.ToUpper();
			TicketsRootPage.Title = WelveRel.Resources.AppTextResources.TABNAME_TICKET.ToUpper();
			ExtrasRootPage.Title = WelveRel.Resources.AppTextResources.TABNAME_EXTRAS.ToUpper();
		}

		public void UpdateTabTitles()
		{
			tabBarView.UpdateTranslations();
		}

		protected void WrapPageForiOS(Page page)
		{
			PageViewContainer viewContainer = new PageViewContainer();
			viewContainer.HorizontalOptions = LayoutOptions.FillAndExpand;
			viewContainer.VerticalOptions = LayoutOptions.FillAndExpand;
			viewContainer.Content = page;
			AbsoluteLayout.SetLayoutFlags(viewContainer, AbsoluteLayoutFlags.All);
			AbsoluteLayout.SetLayoutBounds(viewContainer, new Rectangle(0, 0, 1, 1));
			viewContainer.Layout(pageView.Bounds);

			ChildreniOS.Add(viewContainer);
		}

		protected NavigationPage CreateNavigationPage(Page oldPage, Page root)
		{
			// A null old page or a non-navigation page such as the placeholder has no handlers to
			// remove.
			if (oldPage != null && oldPage is NavigationPage)
			{
				(oldPage as NavigationPage).Popped -= Navigation_PageChanged;
				(oldPage as NavigationPage).Pushed -= Navigation_PageChanged;
			}

			// Both the wrapper and its root hide the system navigation bar, because this page
			// draws its own header.
			NavigationPage returnPage = new NavigationPage(root);
			NavigationPage.SetHasNavigationBar(returnPage, false);
			NavigationPage.SetHasNavigationBar(root, false);
            returnPage.BarTextColor = Color.White;
            returnPage.Popped += Navigation_PageChanged;
			returnPage.Pushed += Navigation_PageChanged;

			return returnPage;
		}

		public async Task<bool> BackButtonPressed(bool ignoreModal = false)
		{
			// Only Android handles the hardware back button here. True means the press was
			// consumed; false lets the OS handle it.
			if (Device.RuntimePlatform == "Android")
			{
				NavigationPage currentNavPage = GetCurrentNavigationPage();
				if (currentNavPage != null)
				{
					// if we are on the root page (no more navigation stack remaining) allow the OS to handle the back button
					if (!ignoreModal && currentNavPage.Navigation.ModalStack.Count > 0)
						return false;
					
					// Popping needs more than the root page on the stack.
					if (currentNavPage.Navigation.NavigationStack.Count > 1)
					{
						await BackButtonTappedImplementation();
						return true;
					}
				}
			}
			return false;
		}

		public async void BackButton_Tapped(object sender, System.EventArgs e)
		{
			await BackButtonTappedImplementation();
		}

		private async Task<Page> BackButtonTappedImplementation()
		{
			NavigationPage currentNavPage = GetCurrentNavigationPage();
			Page nextPage = GetNextPageAfterPop(currentNavPage);
			// With stack [Home, Detail], depth is 2 and nextPage is Home, so the header shows
			// Home's title with the back button hidden because Home is the root.
			if (nextPage != null && GetStackDepth(currentNavPage) > 1)
			{
				PageChanging(currentNavPage, nextPage);
			}
			return await currentNavPage.PopAsync();
		}

		private void Navigation_PageChanged(object sender, NavigationEventArgs e)
		{
			// Raised by any tab's stack; PageChanged acts only when the sender is the stack
			// currently shown.
			PageChanged(sender, e.Page);
		}

		private void FakePageChanging(Page page)
		{
			// A navigation tab's header follows its top page. A plain page is passed as both
			// arguments, and since it is not a NavigationPage it gets its own title with no back
			// button.
			if (page is NavigationPage)
			{
				PageChanging(page, (page as NavigationPage).CurrentPage);
			}
			else 
			{
				PageChanging(page, page);
			}
		}

		/// <summary>
		/// With a navigation page and a new page, the back button shows unless the new page is that
		/// stack's root. With only a new page, its title shows without back. With neither, the
		/// shown content's title is used, or an empty title.
		/// </summary>
		private void PageChanging(object sender = null, Page newPage = null)
		{
			NavigationPage navigationPage = null;
			if (sender != null && sender is NavigationPage)
			{
				navigationPage = (sender as NavigationPage);
			}

			if (navigationPage != null && newPage != null)
			{
				HeaderTitle = newPage.Title;
				if (GetRootPage(navigationPage) == newPage)
				{
					HasBackButton = false;
				}
				else
				{
					HasBackButton = true;
				}
			}
			else if (newPage != null)
			{
				HeaderTitle = newPage.Title;
				HasBackButton = false;
			}
            else if (pageView.Content != null)
            {
                HeaderTitle = pageView.Content.Title;
                HasBackButton = false;
            }
            else 
			{
				HeaderTitle = string.Empty;
				HasBackButton = false;
			}
		}

		private void PageChanged(object sender = null, Page newPage = null)
		{
			// On iOS the comparison is with the navigation page inside the top container, so
			// events from hidden tabs are ignored.
			if (sender != null && sender == GetCurrentNavigationPage())
			{
				FakePageChanging(sender as Page);
			}
		}

		public async void TabBarView_TabPressed(object sender, TabBarView.TabId e)
		{
			// A Page sender means the switch came from code, so the bar is moved to match; for
			// other senders the bar is left as it is.
			if (sender is Page)
			{
				tabBarView.SetToTab(e);
			}

			// Maps the tab to its slot in ChildreniOS or Children; an unmatched value falls back
			// to 0 (home).
			int requestedContentIndex = 0;
			switch (e)
			{
				case TabBarView.TabId.WelveRel:
					requestedContentIndex = 0;
					break;
				case TabBarView.TabId.MyMedia:
					requestedContentIndex = 1;
					break;
				case TabBarView.TabId.Account:
					requestedContentIndex = 2;
					break;
				case TabBarView.TabId.Ticket:
					requestedContentIndex = 3;
					break;
                case TabBarView.TabId.Extras:
                    requestedContentIndex = 4;
                    break;
                default:
					break;
			}

			if (currentTab != e)
			{
				if (Device.RuntimePlatform == Device.iOS)
				{
					PageViewContainer newContent = ChildreniOS[requestedContentIndex];

					IOSLayout.Children.Add(newContent);

					// Direction follows TabId order: a later tab enters from the right
					// (TranslationX = Width), an earlier one from the left.
					if (currentTab < e)
					{
						newContent.TranslationX = Width;
					}
					else 
					{
						newContent.TranslationX = -Width;
					}
					FakePageChanging(newContent.Content);

					await newContent.TranslateTo(0, 0, SwitchTime, Easing.CubicOut);

					PageChanged();

					// After the slide, removes every container beneath the new one so that only
					// the shown tab remains as the last child.
					while (IOSLayout.Children.Count > 1)
					{
						IOSLayout.Children.RemoveAt(0);
					}

					if (newContent.Content is NavigationPage )
					{
						// Subscribers receive the visible page, which is the top of the stack for
						// a navigation tab.
						MessagingCenter.Send<MainPage, Page>(this, TAB_CHANGED_MESSAGE, (newContent.Content as NavigationPage).CurrentPage);
					}
					else 
					{
						MessagingCenter.Send<MainPage, Page>(this, TAB_CHANGED_MESSAGE, newContent.Content);
					}
				}
				else 
				{
					Page newContent = Children[requestedContentIndex];
					FakePageChanging(newContent);
					newContent.Layout(pageView.Bounds);
					pageView.Content = newContent;

					if (pageView.Content is NavigationPage)
					{
						MessagingCenter.Send<MainPage, Page>(this, TAB_CHANGED_MESSAGE, (pageView.Content as NavigationPage).CurrentPage);
					}
					else 
					{
						MessagingCenter.Send<MainPage, Page>(this, TAB_CHANGED_MESSAGE, pageView.Content);
					}
				}

				currentTab = e;
			}
			else 
			{
				// Reselecting the shown tab from the tab bar pops its stack back to the root; a
				// reselect from code does nothing.
				if (!(sender is Page))
				{
					Page newContent = null;

					if (Device.RuntimePlatform == Device.iOS)
					{
						newContent = ChildreniOS[requestedContentIndex].Content;
					}
					else 
					{
						newContent = Children[requestedContentIndex];
					}
					
					if (newContent is NavigationPage)
					{
						// Sets the header to the root page before popping, but only when there is
						// something above the root.
						NavigationPage navigationPage = GetCurrentNavigationPage();
						Page rootPage = GetRootPage(navigationPage);
						if (rootPage != null && GetStackDepth(navigationPage) > 1)
						{
							PageChanging(navigationPage, rootPage);
						}
						await newContent.Navigation.PopToRootAsync();
					}
				}
			}
		}

		private NavigationPage GetCurrentNavigationPage()
		{
			if (Device.RuntimePlatform == Device.iOS)
			{
				// The last child of IOSLayout is the visible tab; the cast expects every child to
				// be a PageViewContainer.
				Page currentPageOniOS = (IOSLayout.Children[IOSLayout.Children.Count - 1] as PageViewContainer).Content;
				if (currentPageOniOS != null && currentPageOniOS is NavigationPage)
				{
					return (currentPageOniOS as NavigationPage);
				}
			}
			else 
			{
				if (pageView.Content != null && pageView.Content is NavigationPage)
				{
					return (pageView.Content as NavigationPage);
				}
			}

			return null;
		}

		protected Page GetNextPageAfterPop(NavigationPage navigationPage)
		{
			if (navigationPage != null)
			{
				var navigation = navigationPage.Navigation.NavigationStack;
				if (navigation.Count > 1)
				{
					// Returns the page below the top: for stack [A, B, C] it returns B. A stack
					// with one page or a null page gives null.
					return navigation[navigation.Count - 2];
				}
			}
			return null;
		}

		protected int GetStackDepth(NavigationPage navigationPage)
		{
			if (navigationPage != null)
			{
				return navigationPage.Navigation.NavigationStack.Count;
			}

			// A null navigation page counts as depth 0, which keeps callers' depth > 1 checks
			// false.
			return 0;
		}

		protected Page GetRootPage(NavigationPage navigationPage)
		{
			if (navigationPage != null)
			{
				var stack = navigationPage.Navigation.NavigationStack;
				if (stack.Count > 0)
				{
					// Index 0 of the navigation stack is the root page; an empty stack or a null
					// page gives null.
					return stack[0];
				}
			}

			return null;
		}
	}
}

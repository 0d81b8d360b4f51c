// Stand-in for Xamarin.Forms: Page, ContentPage, NavigationPage and DisplayAlert
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
	// One DisplayAlert waiting for the user; the console platform shows Page.PendingAlerts and calls Answer.
	public sealed class AlertRequest
	{
		readonly TaskCompletionSource<bool> done = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
		internal AlertRequest(string title, string message, string accept, string cancel)
		{
			Title = title; Message = message; Accept = accept; Cancel = cancel;
		}
		public string Title { get; private set; }
		public string Message { get; private set; }
		public string Accept { get; private set; }   // null when the alert has only the cancel button
		public string Cancel { get; private set; }
		internal Task<bool> Task { get { return done.Task; } }

		public void Answer(bool accepted)
		{
			lock (Xamarin.Forms.Page.alerts) Xamarin.Forms.Page.alerts.Remove(this);
			done.TrySetResult(accepted);
		}
	}

	public class Page : VisualElement
	{
		public static readonly BindableProperty TitleProperty = BindableProperty.Create("Title", typeof(string), typeof(Page), null);
		public static readonly BindableProperty BackgroundImageProperty = BindableProperty.Create("BackgroundImage", typeof(string), typeof(Page), null);
		public static readonly BindableProperty PaddingProperty = BindableProperty.Create("Padding", typeof(Thickness), typeof(Page), new Thickness(0));

		internal static readonly List<AlertRequest> alerts = new List<AlertRequest>();
		bool hasAppeared;

		public Page() { Navigation = new NavigationProxy(this); }

		public string Title { get { return (string)GetValue(TitleProperty); } set { SetValue(TitleProperty, value); } }
		public string BackgroundImage { get { return (string)GetValue(BackgroundImageProperty); } set { SetValue(BackgroundImageProperty, value); } }
		public Thickness Padding { get { return (Thickness)GetValue(PaddingProperty); } set { SetValue(PaddingProperty, value); } }
		public INavigation Navigation { get; private set; }

		// The alerts waiting for an answer, oldest first.
		public static IReadOnlyList<AlertRequest> PendingAlerts { get { lock (alerts) return alerts.ToList(); } }
		internal static void ForgetAlerts() { lock (alerts) alerts.Clear(); }

		public Task DisplayAlert(string title, string message, string cancel)
		{
			return DisplayAlert(title, message, null, cancel);
		}

		/// <summary>
		/// No native dialog opens here, unlike Xamarin.Forms, and the task ends only when
		/// AlertRequest.Answer is called.
		/// </summary>
		public Task<bool> DisplayAlert(string title, string message, string accept, string cancel)
		{
			var r = new AlertRequest(title, message, accept, cancel);
			lock (alerts) alerts.Add(r);
			return r.Task;
		}

		public bool HasAppeared { get { return hasAppeared; } }

		protected virtual void OnAppearing() { }
		protected virtual void OnDisappearing() { }

		public void SendAppearing()
		{
			if (hasAppeared) return;
			hasAppeared = true;
			OnAppearing();
			var nav = this as NavigationPage;
			if (nav != null && nav.CurrentPage != null) nav.CurrentPage.SendAppearing();
		}

		public void SendDisappearing()
		{
			if (!hasAppeared) return;
			var nav = this as NavigationPage;
			if (nav != null && nav.CurrentPage != null) nav.CurrentPage.SendDisappearing();
			hasAppeared = false;
			OnDisappearing();
		}

		protected override void OnSizeAllocated(double width, double height)
		{
			base.OnSizeAllocated(width, height);
			LayoutChildren(Padding.Left, Padding.Top, Math.Max(0, width - Padding.HorizontalThickness), Math.Max(0, height - Padding.VerticalThickness));
		}

		protected virtual void LayoutChildren(double x, double y, double width, double height)
		{
			foreach (var child in LogicalChildrenInternal.OfType<VisualElement>())
			{
				if (child is Page) child.Layout(new Rectangle(x, y, width, height));
				else PlaceChild(child, new Rectangle(x, y, width, height));
			}
		}
	}

	[ContentProperty("Content")]
	public class ContentPage : Page
	{
		public static readonly BindableProperty ContentProperty = BindableProperty.Create("Content", typeof(View), typeof(ContentPage), null,
			propertyChanged: (b, o, n) => { var p = (ContentPage)b; p.Adopt((Element)o, (Element)n); if (p.Width >= 0) p.ForceLayout(); });
		public View Content { get { return (View)GetValue(ContentProperty); } set { SetValue(ContentProperty, value); } }
		internal override IEnumerable<Element> LogicalChildrenInternal { get { return Content == null ? new Element[0] : new Element[] { Content }; } }
	}

	public class NavigationEventArgs : EventArgs
	{
		public NavigationEventArgs(Page page) { Page = page; }
		public Page Page { get; private set; }
	}

	public class NavigationPage : Page
	{
		public static readonly BindableProperty HasNavigationBarProperty = BindableProperty.CreateAttached("HasNavigationBar", typeof(bool), typeof(NavigationPage), true);
		public static readonly BindableProperty BarTextColorProperty = BindableProperty.Create("BarTextColor", typeof(Color), typeof(NavigationPage), Color.Default);

		readonly List<Page> stack = new List<Page>();

		public NavigationPage(Page root) { Push(root); }

		public static void SetHasNavigationBar(BindableObject page, bool value) { page.SetValue(HasNavigationBarProperty, value); }

		public Color BarTextColor { get { return (Color)GetValue(BarTextColorProperty); } set { SetValue(BarTextColorProperty, value); } }

		public Page CurrentPage { get { return stack.Count == 0 ? null : stack[stack.Count - 1]; } }
		internal IReadOnlyList<Page> Stack { get { return stack.ToList(); } }
		internal override IEnumerable<Element> LogicalChildrenInternal { get { return CurrentPage == null ? new Element[0] : new Element[] { CurrentPage }; } }

		internal override void PropagateBindingContext()
		{
			foreach (var p in stack) SetInheritedBindingContext(p, BindingContext);
		}

		public event EventHandler<NavigationEventArgs> Pushed;
		public event EventHandler<NavigationEventArgs> Popped;

		void Push(Page page)
		{
			if (page == null) throw new ArgumentNullException("page");
			if (stack.Contains(page)) throw new InvalidOperationException("Page must not already be in the navigation stack");
			stack.Add(page);
			page.Parent = this;
			if (Width >= 0) page.Layout(new Rectangle(0, 0, Width, Height));
		}

		// The page that shows changes: while this page is shown, the old one disappears and the new one appears.
		void Switch(Page from, Page to)
		{
			OnPropertyChanged("CurrentPage");
			if (!HasAppeared) return;
			if (from != null) from.SendDisappearing();
			if (to != null) to.SendAppearing();
		}

		/// <summary>
		/// The animated flag is ignored and the task is already complete, unlike Xamarin.Forms,
		/// which completes it once the platform has pushed the page.
		/// </summary>
		public Task PushAsync(Page page, bool animated)
		{
			var old = CurrentPage;
			Push(page);
			Switch(old, page);
			var h = Pushed; if (h != null) h(this, new NavigationEventArgs(page));
			return Task.FromResult(true);
		}

		public Task<Page> PopAsync() { return PopAsync(true); }

		public Task<Page> PopAsync(bool animated)
		{
			if (stack.Count <= 1) return Task.FromResult<Page>(null);
			var page = CurrentPage;
			stack.RemoveAt(stack.Count - 1);
			Switch(page, CurrentPage);
			page.Parent = null;
			var h = Popped; if (h != null) h(this, new NavigationEventArgs(page));
			return Task.FromResult(page);
		}

		/// <summary>
		/// Raises no event here, unlike Xamarin.Forms, which raises PoppedToRoot, and the animated
		/// flag is ignored.
		/// </summary>
		public Task PopToRootAsync(bool animated)
		{
			if (stack.Count <= 1) return Task.FromResult(true);
			var top = CurrentPage;
			var removed = stack.Skip(1).ToList();
			stack.RemoveRange(1, stack.Count - 1);
			Switch(top, CurrentPage);
			foreach (var p in removed) p.Parent = null;
			return Task.FromResult(true);
		}
	}
}

// Stand-in for Xamarin.Forms: INavigation and each page's Navigation (push stack of the enclosing NavigationPage, app-wide modal stack)
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
	public interface INavigation
	{
		IReadOnlyList<Page> NavigationStack { get; }
		IReadOnlyList<Page> ModalStack { get; }
		Task<Page> PopAsync();
		Task<Page> PopModalAsync();
		Task<Page> PopModalAsync(bool animated);
		Task PopToRootAsync();
		Task PushModalAsync(Page page);
		Task PushModalAsync(Page page, bool animated);
	}

	internal sealed class NavigationProxy : INavigation
	{
		readonly Page owner;
		public NavigationProxy(Page owner) { this.owner = owner; }

		// The NavigationPage this page lives in (or is).
		NavigationPage Host
		{
			get
			{
				for (Element e = owner; e != null; e = e.Parent)
				{
					var n = e as NavigationPage;
					if (n != null) return n;
				}
				return null;
			}
		}

		NavigationPage RequireHost()
		{
			var n = Host;
			if (n == null) throw new InvalidOperationException("PushAsync is not supported globally, please use a NavigationPage.");
			return n;
		}

		static Application App
		{
			get
			{
				if (Application.Current == null) throw new InvalidOperationException("No Application is running.");
				return Application.Current;
			}
		}

		public IReadOnlyList<Page> NavigationStack { get { var n = Host; return n == null ? new Page[0] : n.Stack; } }
		public IReadOnlyList<Page> ModalStack { get { return Application.Current == null ? new Page[0] : Application.Current.ModalStack; } }
		public Task<Page> PopAsync() { return RequireHost().PopAsync(true); }
		public Task PopToRootAsync() { return RequireHost().PopToRootAsync(true); }
		public Task<Page> PopModalAsync() { return PopModalAsync(true); }
		/// <summary>
		/// The animated flag is ignored here and in PushModalAsync, and the task is already
		/// complete on return; Xamarin.Forms animates when asked and completes the task after the
		/// transition.
		/// </summary>
		public Task<Page> PopModalAsync(bool animated) { return Task.FromResult(App.PopModal()); }
		public Task PushModalAsync(Page page) { return PushModalAsync(page, true); }
		public Task PushModalAsync(Page page, bool animated) { App.PushModal(page); return Task.FromResult(true); }
	}
}

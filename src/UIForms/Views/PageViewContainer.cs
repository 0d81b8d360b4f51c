/*
 * View that holds a Page in a bindable Content property, so bindings can supply the page.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelveRel.UIForms.Views
{
	public class PageViewContainer : View
	{
		public PageViewContainer()
		{
		}

		/// <summary>
		/// The default value is null.
		/// </summary>
		public static readonly BindableProperty ContentProperty = BindableProperty.Create<PageViewContainer, Page>(p => p.Content, null);
		public Page Content
		{
			get { return (Page)GetValue(ContentProperty); }
			set { SetValue(ContentProperty, value); }
		}
	}
}

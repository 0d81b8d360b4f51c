/*
 * A base page that binds to itself and exposes loading and empty-list flags for XAML, raising a
 * change notification only when a value actually changes.
 */
namespace WelveRel.UIForms.Pages
{
	using Xamarin.Forms;

	public class OnlineContentPage : ContentPage
	{
		public OnlineContentPage ()
		{
			this.BindingContext = this;
		}

		bool _isLoading = false;
		public bool IsLoading
		{
			get
			{
				return _isLoading;
			}
			set
			{
				if (_isLoading != value)
				{
					_isLoading = value;

					OnPropertyChanged ("IsLoading");
				}
			}
		}

		bool _showEmptyListText = false;

		public bool ShowEmptyListText
		{
			get
			{ 
				return _showEmptyListText; 
			}
			set
			{
				if (_showEmptyListText != value)
				{
					_showEmptyListText = value;

					OnPropertyChanged ("ShowEmptyListText");
					// ShowListInitialText is derived from this flag, so its change is announced
					// here as well.
					OnPropertyChanged ("ShowListInitialText");
				}
			}
		}

		public bool ShowListInitialText
		{
			get
			{
				return !ShowEmptyListText;
			}
		}
	}
}

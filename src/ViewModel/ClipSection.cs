using System.Collections.ObjectModel;

namespace WelveRel.ViewModel
{
	/// <summary>
	/// A titled group of clips in a grouped list.
	/// </summary>
	public class ClipSection : ObservableCollection<ClipItem>
	{
		/// <summary>
		/// Items are copied in; later changes to the passed collection don't reach the section.
		/// </summary>
		public ClipSection(string id, string title, ObservableCollection<ClipItem> items) : base(items)
		{
			Id = id;
			Title = title;
		}

		public string Id { get; private set; }

		public string Title { get; private set; }
	}
}

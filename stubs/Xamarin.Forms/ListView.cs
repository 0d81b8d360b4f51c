// Stand-in for Xamarin.Forms: ListView, Cell, ViewCell, DataTemplate, DataTemplateSelector
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Input;

namespace Xamarin.Forms
{
	public class DataTemplate
	{
		readonly Func<object> loadTemplate;
		public DataTemplate() { }
		public DataTemplate(Type type) { loadTemplate = () => Activator.CreateInstance(type); }
		public DataTemplate(Func<object> loadTemplate) { this.loadTemplate = loadTemplate; }
		/// <summary>
		/// With no load function this stub gives null, unlike Xamarin.Forms, which throws
		/// InvalidOperationException.
		/// </summary>
		public object CreateContent() { return loadTemplate == null ? null : loadTemplate(); }
	}

	public abstract class DataTemplateSelector : DataTemplate
	{
		public DataTemplate SelectTemplate(object item, BindableObject container) { return OnSelectTemplate(item, container); }
		protected abstract DataTemplate OnSelectTemplate(object item, BindableObject container);
	}

	public abstract class Cell : Element
	{
		public double Height { get; set; } = -1;
	}

	[ContentProperty("View")]
	public class ViewCell : Cell
	{
		View view;
		public View View
		{
			get { return view; }
			set
			{
				if (view == value) return;
				var old = view;
				view = value;
				Adopt(old, value);
				OnPropertyChanged("View");
			}
		}
		internal override IEnumerable<Element> LogicalChildrenInternal { get { return view == null ? new Element[0] : new Element[] { view }; } }
	}

	public class ItemTappedEventArgs : EventArgs
	{
		/// <summary>
		/// Takes only the item, unlike Xamarin.Forms, whose constructor also takes the group and
		/// exposes it as Group.
		/// </summary>
		public ItemTappedEventArgs(object item) { Item = item; }
		public object Item { get; private set; }
	}

	public class ListView : View
	{
		public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create("ItemsSource", typeof(IEnumerable), typeof(ListView), null,
			propertyChanged: (b, o, n) => ((ListView)b).OnItemsSourceChanged((IEnumerable)o, (IEnumerable)n));
		public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create("ItemTemplate", typeof(DataTemplate), typeof(ListView), null,
			propertyChanged: (b, o, n) => ((ListView)b).Rebuild());
		public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create("SelectedItem", typeof(object), typeof(ListView), null, BindingMode.OneWayToSource);
		public static readonly BindableProperty HasUnevenRowsProperty = BindableProperty.Create("HasUnevenRows", typeof(bool), typeof(ListView), false);
		public static readonly BindableProperty IsPullToRefreshEnabledProperty = BindableProperty.Create("IsPullToRefreshEnabled", typeof(bool), typeof(ListView), false);
		public static readonly BindableProperty IsRefreshingProperty = BindableProperty.Create("IsRefreshing", typeof(bool), typeof(ListView), false, BindingMode.TwoWay);
		public static readonly BindableProperty RefreshCommandProperty = BindableProperty.Create("RefreshCommand", typeof(ICommand), typeof(ListView), null);

		readonly List<Cell> cells = new List<Cell>();

		public ListView() { }
		public ListView(ListViewCachingStrategy strategy) { CachingStrategy = strategy; }

		public ListViewCachingStrategy CachingStrategy { get; set; }
		public IEnumerable ItemsSource { get { return (IEnumerable)GetValue(ItemsSourceProperty); } set { SetValue(ItemsSourceProperty, value); } }
		public DataTemplate ItemTemplate { get { return (DataTemplate)GetValue(ItemTemplateProperty); } set { SetValue(ItemTemplateProperty, value); } }
		public object SelectedItem { get { return GetValue(SelectedItemProperty); } set { SetValue(SelectedItemProperty, value); } }
		public bool HasUnevenRows { get { return (bool)GetValue(HasUnevenRowsProperty); } set { SetValue(HasUnevenRowsProperty, value); } }
		public bool IsPullToRefreshEnabled { get { return (bool)GetValue(IsPullToRefreshEnabledProperty); } set { SetValue(IsPullToRefreshEnabledProperty, value); } }
		public bool IsRefreshing { get { return (bool)GetValue(IsRefreshingProperty); } set { SetValue(IsRefreshingProperty, value); } }
		public ICommand RefreshCommand { get { return (ICommand)GetValue(RefreshCommandProperty); } set { SetValue(RefreshCommandProperty, value); } }

		public event EventHandler<ItemTappedEventArgs> ItemTapped;

		// The cells made for the current items, in order (the console renderer shows them).
		internal IReadOnlyList<Cell> Cells { get { return cells.ToList(); } }
		internal override IEnumerable<Element> LogicalChildrenInternal { get { return cells.ToList(); } }

		// Cells keep their item as context; nothing flows down from the list.
		internal override void PropagateBindingContext() { }

		/// <summary>
		/// Does nothing in this stub, unlike Xamarin.Forms, which has the renderer scroll to the
		/// item.
		/// </summary>
		public void ScrollTo(object item, ScrollToPosition position, bool animated) { }

		// A tap on the cell of 'item': selects it and raises ItemTapped.
		public void NotifyItemTapped(object item)
		{
			// No ItemSelected event is raised, as this stub has none, unlike Xamarin.Forms, which
			// raises ItemSelected when SelectedItem changes.
			SelectedItem = item;
			var h = ItemTapped; if (h != null) h(this, new ItemTappedEventArgs(item));
		}

		void OnItemsSourceChanged(IEnumerable oldSource, IEnumerable newSource)
		{
			var o = oldSource as INotifyCollectionChanged;
			if (o != null) o.CollectionChanged -= OnCollectionChanged;
			var n = newSource as INotifyCollectionChanged;
			if (n != null) n.CollectionChanged += OnCollectionChanged;
			Rebuild();
		}

		// Adds and removes touch only their cells; anything else rebuilds the list.
		void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (e.Action == NotifyCollectionChangedAction.Add && e.NewStartingIndex >= 0 && e.NewStartingIndex <= cells.Count)
			{
				int i = e.NewStartingIndex;
				foreach (var item in e.NewItems) cells.Insert(i++, CreateCell(item));
			}
			else if (e.Action == NotifyCollectionChangedAction.Remove && e.OldStartingIndex >= 0 && e.OldStartingIndex + e.OldItems.Count <= cells.Count)
			{
				for (int k = 0; k < e.OldItems.Count; k++)
				{
					if (cells[e.OldStartingIndex].Parent == this) cells[e.OldStartingIndex].Parent = null;
					cells.RemoveAt(e.OldStartingIndex);
				}
			}
			else { Rebuild(); return; }
			OnPropertyChanged("Cells");
		}

		void Rebuild()
		{
			foreach (var c in cells) if (c.Parent == this) c.Parent = null;
			cells.Clear();
			var source = ItemsSource;
			if (source != null)
				foreach (var item in source.Cast<object>().ToList())
					cells.Add(CreateCell(item));
			OnPropertyChanged("Cells");
		}

		Cell CreateCell(object item)
		{
			var template = ItemTemplate;
			var selector = template as DataTemplateSelector;
			if (selector != null) template = selector.SelectTemplate(item, this);
			var cell = template == null ? null : template.CreateContent() as Cell;
			// With no usable template this stub builds a ViewCell holding a Label with the item's
			// ToString, unlike Xamarin.Forms, which makes a TextCell with that text.
			if (cell == null) cell = new ViewCell { View = new Label { Text = item == null ? null : item.ToString() } };
			cell.BindingContext = item;
			cell.Parent = this;
			return cell;
		}
	}
}

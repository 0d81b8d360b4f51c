// Stand-in for Xamarin.Forms: Layout, Layout<T>, ContentView, ScrollView, StackLayout, AbsoluteLayout, RelativeLayout, Grid
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms.Xaml;

namespace Xamarin.Forms
{
	// A list whose items become logical children of its owner.
	internal sealed class ElementCollection<T> : Collection<T> where T : Element
	{
		readonly Element owner;
		readonly Action changed;
		public ElementCollection(Element owner, Action changed) { this.owner = owner; this.changed = changed; }
		protected override void InsertItem(int index, T item) { base.InsertItem(index, item); owner.Adopt(null, item); changed(); }
		protected override void SetItem(int index, T item) { var old = this[index]; base.SetItem(index, item); owner.Adopt(old, item); changed(); }
		protected override void RemoveItem(int index) { var old = this[index]; base.RemoveItem(index); owner.Adopt(old, null); changed(); }
		protected override void ClearItems() { var old = this.ToList(); base.ClearItems(); foreach (var o in old) owner.Adopt(o, null); changed(); }
	}

	public abstract class Layout : View
	{
		public static readonly BindableProperty PaddingProperty = BindableProperty.Create("Padding", typeof(Thickness), typeof(Layout), new Thickness(0),
			propertyChanged: (b, o, n) => ((Layout)b).Relayout());

		public Thickness Padding { get { return (Thickness)GetValue(PaddingProperty); } set { SetValue(PaddingProperty, value); } }

		internal IEnumerable<View> ChildViews { get { return LogicalChildrenInternal.OfType<View>(); } }

		internal void Relayout()
		{
			if (Width >= 0 && Height >= 0) OnSizeAllocated(Width, Height);
		}

		protected override void OnSizeAllocated(double width, double height)
		{
			base.OnSizeAllocated(width, height);
			var p = Padding;
			LayoutChildren(p.Left, p.Top, Math.Max(0, width - p.HorizontalThickness), Math.Max(0, height - p.VerticalThickness));
		}

		// Default: every child fills the content area (ContentView, ScrollView).
		protected virtual void LayoutChildren(double x, double y, double width, double height)
		{
			foreach (var child in ChildViews) PlaceChild(child, new Rectangle(x, y, width, height));
		}
	}

	[ContentProperty("Children")]
	public abstract class Layout<T> : Layout where T : View
	{
		readonly ElementCollection<T> children;
		protected Layout() { children = new ElementCollection<T>(this, Relayout); }
		public IList<T> Children { get { return children; } }
		internal override IEnumerable<Element> LogicalChildrenInternal { get { return children.ToList(); } }
	}

	[ContentProperty("Content")]
	public class ContentView : Layout
	{
		public static readonly BindableProperty ContentProperty = BindableProperty.Create("Content", typeof(View), typeof(ContentView), null,
			propertyChanged: (b, o, n) => { ((Element)b).Adopt((Element)o, (Element)n); ((Layout)b).Relayout(); });
		public View Content { get { return (View)GetValue(ContentProperty); } set { SetValue(ContentProperty, value); } }
		internal override IEnumerable<Element> LogicalChildrenInternal { get { return Content == null ? new Element[0] : new Element[] { Content }; } }
	}

	[ContentProperty("Content")]
	public class ScrollView : Layout
	{
		public static readonly BindableProperty ContentProperty = BindableProperty.Create("Content", typeof(View), typeof(ScrollView), null,
			propertyChanged: (b, o, n) => { ((Element)b).Adopt((Element)o, (Element)n); ((Layout)b).Relayout(); });
		public View Content { get { return (View)GetValue(ContentProperty); } set { SetValue(ContentProperty, value); } }
		internal override IEnumerable<Element> LogicalChildrenInternal { get { return Content == null ? new Element[0] : new Element[] { Content }; } }
	}

	public class StackLayout : Layout<View>
	{
		public static readonly BindableProperty OrientationProperty = BindableProperty.Create("Orientation", typeof(StackOrientation), typeof(StackLayout), StackOrientation.Vertical);
		public static readonly BindableProperty SpacingProperty = BindableProperty.Create("Spacing", typeof(double), typeof(StackLayout), 6.0);
		public StackOrientation Orientation { get { return (StackOrientation)GetValue(OrientationProperty); } set { SetValue(OrientationProperty, value); } }
		public double Spacing { get { return (double)GetValue(SpacingProperty); } set { SetValue(SpacingProperty, value); } }

		// Requested sizes are kept; the rest of the space is shared by the other visible children.
		protected override void LayoutChildren(double x, double y, double width, double height)
		{
			bool vertical = Orientation == StackOrientation.Vertical;
			var kids = ChildViews.Where(c => c.IsVisible).ToList();
			if (kids.Count == 0) return;
			Func<View, double> req = c => (vertical ? c.HeightRequest : c.WidthRequest) + (vertical ? c.Margin.VerticalThickness : c.Margin.HorizontalThickness);
			double total = vertical ? height : width;
			double free = total - Spacing * (kids.Count - 1) - kids.Where(c => req(c) >= 0 && (vertical ? c.HeightRequest : c.WidthRequest) >= 0).Sum(req);
			int flexible = kids.Count(c => (vertical ? c.HeightRequest : c.WidthRequest) < 0);
			double share = flexible > 0 ? Math.Max(0, free / flexible) : 0;
			double pos = vertical ? y : x;
			foreach (var c in kids)
			{
				double size = (vertical ? c.HeightRequest : c.WidthRequest) >= 0 ? req(c) : share;
				PlaceChild(c, vertical ? new Rectangle(x, pos, width, size) : new Rectangle(pos, y, size, height));
				pos += size + Spacing;
			}
		}
	}

	public class AbsoluteLayout : Layout<View>
	{
		public static readonly BindableProperty LayoutBoundsProperty = BindableProperty.CreateAttached("LayoutBounds", typeof(Rectangle), typeof(AbsoluteLayout), new Rectangle(0, 0, AutoSize, AutoSize));
		public static readonly BindableProperty LayoutFlagsProperty = BindableProperty.CreateAttached("LayoutFlags", typeof(AbsoluteLayoutFlags), typeof(AbsoluteLayout), AbsoluteLayoutFlags.None);
		public static double AutoSize { get { return -1; } }

		public static Rectangle GetLayoutBounds(BindableObject bindable) { return (Rectangle)bindable.GetValue(LayoutBoundsProperty); }
		public static void SetLayoutBounds(BindableObject bindable, Rectangle bounds) { bindable.SetValue(LayoutBoundsProperty, bounds); }
		public static AbsoluteLayoutFlags GetLayoutFlags(BindableObject bindable) { return (AbsoluteLayoutFlags)bindable.GetValue(LayoutFlagsProperty); }
		public static void SetLayoutFlags(BindableObject bindable, AbsoluteLayoutFlags flags) { bindable.SetValue(LayoutFlagsProperty, flags); }

		protected override void LayoutChildren(double x, double y, double width, double height)
		{
			foreach (var c in ChildViews)
			{
				var b = GetLayoutBounds(c);
				var f = GetLayoutFlags(c);
				double w = (f & AbsoluteLayoutFlags.WidthProportional) != 0 ? b.Width * width : b.Width;
				double h = (f & AbsoluteLayoutFlags.HeightProportional) != 0 ? b.Height * height : b.Height;
				// AutoSize (a negative width or height) falls back to the request or the full area
				// here; Xamarin.Forms sizes such a child by measuring it.
				if (b.Width < 0) w = c.WidthRequest >= 0 ? c.WidthRequest : width;
				if (b.Height < 0) h = c.HeightRequest >= 0 ? c.HeightRequest : height;
				double cx = (f & AbsoluteLayoutFlags.XProportional) != 0 ? (width - w) * b.X : b.X;
				double cy = (f & AbsoluteLayoutFlags.YProportional) != 0 ? (height - h) * b.Y : b.Y;
				c.Layout(new Rectangle(x + cx, y + cy, w, h));
			}
		}
	}

	public sealed class Constraint
	{
		readonly Func<RelativeLayout, double> measure;
		Constraint(Func<RelativeLayout, double> measure) { this.measure = measure; }
		/// <summary>
		/// Only RelativeToParent exists in this stub; Xamarin.Forms also has Constant,
		/// RelativeToView and FromExpression.
		/// </summary>
		public static Constraint RelativeToParent(Func<RelativeLayout, double> measure) { return new Constraint(measure); }
		internal double Compute(RelativeLayout parent) { return measure(parent); }
	}

	public class ConstraintExpression : IMarkupExtension
	{
		public ConstraintExpression() { Factor = 1.0; }
		public double Constant { get; set; }
		public double Factor { get; set; }
		public string Property { get; set; }
		public ConstraintType Type { get; set; }

		/// <summary>
		/// Type is ignored and the constraint is always taken against the parent, while
		/// Xamarin.Forms also resolves constraints relative to another view.
		/// </summary>
		public object ProvideValue(IServiceProvider serviceProvider)
		{
			double factor = Factor, constant = Constant;
			string property = Property;
			return Constraint.RelativeToParent(p => Measure(p, property) * factor + constant);
		}

		/// <summary>
		/// Only Y, Width and Height are read; any other name, X included, gives 0, whereas
		/// Xamarin.Forms reads the named property.
		/// </summary>
		static double Measure(VisualElement e, string property)
		{
			switch (property)
			{
				case "Y": return e.Y;
				case "Width": return e.Width;
				case "Height": return e.Height;
				default: return 0;
			}
		}
	}

	public class RelativeLayout : Layout<View>
	{
		public static readonly BindableProperty XConstraintProperty = BindableProperty.CreateAttached("XConstraint", typeof(Constraint), typeof(RelativeLayout), null);
		public static readonly BindableProperty YConstraintProperty = BindableProperty.CreateAttached("YConstraint", typeof(Constraint), typeof(RelativeLayout), null);
		public static readonly BindableProperty WidthConstraintProperty = BindableProperty.CreateAttached("WidthConstraint", typeof(Constraint), typeof(RelativeLayout), null);
		public static readonly BindableProperty HeightConstraintProperty = BindableProperty.CreateAttached("HeightConstraint", typeof(Constraint), typeof(RelativeLayout), null);

		public static Constraint GetXConstraint(BindableObject b) { return (Constraint)b.GetValue(XConstraintProperty); }
		public static void SetXConstraint(BindableObject b, Constraint value) { b.SetValue(XConstraintProperty, value); }
		public static Constraint GetYConstraint(BindableObject b) { return (Constraint)b.GetValue(YConstraintProperty); }
		public static void SetYConstraint(BindableObject b, Constraint value) { b.SetValue(YConstraintProperty, value); }
		public static Constraint GetWidthConstraint(BindableObject b) { return (Constraint)b.GetValue(WidthConstraintProperty); }
		public static void SetWidthConstraint(BindableObject b, Constraint value) { b.SetValue(WidthConstraintProperty, value); }
		public static Constraint GetHeightConstraint(BindableObject b) { return (Constraint)b.GetValue(HeightConstraintProperty); }
		public static void SetHeightConstraint(BindableObject b, Constraint value) { b.SetValue(HeightConstraintProperty, value); }

		protected override void LayoutChildren(double x, double y, double width, double height)
		{
			foreach (var c in ChildViews)
			{
				Constraint cx = GetXConstraint(c), cy = GetYConstraint(c), cw = GetWidthConstraint(c), ch = GetHeightConstraint(c);
				double w = cw != null ? cw.Compute(this) : c.WidthRequest >= 0 ? c.WidthRequest : width;
				double h = ch != null ? ch.Compute(this) : c.HeightRequest >= 0 ? c.HeightRequest : height;
				c.Layout(new Rectangle(x + (cx != null ? cx.Compute(this) : 0), y + (cy != null ? cy.Compute(this) : 0), w, h));
			}
		}
	}

	public sealed class RowDefinition : BindableObject
	{
		public static readonly BindableProperty HeightProperty = BindableProperty.Create("Height", typeof(GridLength), typeof(RowDefinition), GridLength.Star);
		public GridLength Height { get { return (GridLength)GetValue(HeightProperty); } set { SetValue(HeightProperty, value); } }
	}

	public sealed class ColumnDefinition : BindableObject
	{
		public static readonly BindableProperty WidthProperty = BindableProperty.Create("Width", typeof(GridLength), typeof(ColumnDefinition), GridLength.Star);
		public GridLength Width { get { return (GridLength)GetValue(WidthProperty); } set { SetValue(WidthProperty, value); } }
	}

	public sealed class RowDefinitionCollection : List<RowDefinition> { }
	public sealed class ColumnDefinitionCollection : List<ColumnDefinition> { }

	public class Grid : Layout<View>
	{
		public static readonly BindableProperty RowProperty = BindableProperty.CreateAttached("Row", typeof(int), typeof(Grid), 0);
		public static readonly BindableProperty ColumnProperty = BindableProperty.CreateAttached("Column", typeof(int), typeof(Grid), 0);
		public static readonly BindableProperty RowSpanProperty = BindableProperty.CreateAttached("RowSpan", typeof(int), typeof(Grid), 1);
		public static readonly BindableProperty ColumnSpanProperty = BindableProperty.CreateAttached("ColumnSpan", typeof(int), typeof(Grid), 1);
		public static readonly BindableProperty RowSpacingProperty = BindableProperty.Create("RowSpacing", typeof(double), typeof(Grid), 6.0);
		public static readonly BindableProperty ColumnSpacingProperty = BindableProperty.Create("ColumnSpacing", typeof(double), typeof(Grid), 6.0);

		RowDefinitionCollection rows = new RowDefinitionCollection();
		ColumnDefinitionCollection columns = new ColumnDefinitionCollection();
		public RowDefinitionCollection RowDefinitions { get { return rows; } set { rows = value ?? new RowDefinitionCollection(); } }
		public ColumnDefinitionCollection ColumnDefinitions { get { return columns; } set { columns = value ?? new ColumnDefinitionCollection(); } }
		public double RowSpacing { get { return (double)GetValue(RowSpacingProperty); } set { SetValue(RowSpacingProperty, value); } }
		public double ColumnSpacing { get { return (double)GetValue(ColumnSpacingProperty); } set { SetValue(ColumnSpacingProperty, value); } }

		public static int GetRow(BindableObject b) { return (int)b.GetValue(RowProperty); }
		public static void SetRow(BindableObject b, int value) { b.SetValue(RowProperty, value); }
		public static int GetColumn(BindableObject b) { return (int)b.GetValue(ColumnProperty); }
		public static void SetColumn(BindableObject b, int value) { b.SetValue(ColumnProperty, value); }
		/// <summary>
		/// There are no SetRowSpan or SetColumnSpan methods here, unlike Xamarin.Forms, so spans
		/// can only be set through the properties.
		/// </summary>
		public static int GetRowSpan(BindableObject b) { return (int)b.GetValue(RowSpanProperty); }
		public static int GetColumnSpan(BindableObject b) { return (int)b.GetValue(ColumnSpanProperty); }

		// Absolute lengths are kept; star and auto share the rest by weight.
		static double[] Sizes(IList<GridLength> lengths, double total, double spacing)
		{
			if (lengths.Count == 0) lengths = new[] { GridLength.Star };
			double free = total - spacing * (lengths.Count - 1) - lengths.Where(l => l.IsAbsolute).Sum(l => l.Value);
			// An Auto row or column counts as one star here, e.g. Auto, 2*, 100 over 306 with
			// spacing 6 gives 64, 130, 100; Xamarin.Forms sizes Auto to its content.
			double weights = lengths.Where(l => !l.IsAbsolute).Sum(l => l.IsStar ? l.Value : 1);
			return lengths.Select(l => l.IsAbsolute ? l.Value : weights > 0 ? Math.Max(0, free) * (l.IsStar ? l.Value : 1) / weights : 0).ToArray();
		}

		protected override void LayoutChildren(double x, double y, double width, double height)
		{
			var hs = Sizes(rows.Select(r => r.Height).ToList(), height, RowSpacing);
			var ws = Sizes(columns.Select(c => c.Width).ToList(), width, ColumnSpacing);
			foreach (var c in ChildViews)
			{
				int r = Math.Min(Math.Max(0, GetRow(c)), hs.Length - 1), k = Math.Min(Math.Max(0, GetColumn(c)), ws.Length - 1);
				int rs = Math.Min(GetRowSpan(c), hs.Length - r), ks = Math.Min(GetColumnSpan(c), ws.Length - k);
				double cy = y + hs.Take(r).Sum() + RowSpacing * r, cx = x + ws.Take(k).Sum() + ColumnSpacing * k;
				double ch = hs.Skip(r).Take(rs).Sum() + RowSpacing * (rs - 1), cw = ws.Skip(k).Take(ks).Sum() + ColumnSpacing * (ks - 1);
				PlaceChild(c, new Rectangle(cx, cy, cw, ch));
			}
		}
	}
}

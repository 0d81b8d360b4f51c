// Stand-in for Xamarin.Forms: VisualElement, View and the controls (Label, Entry, Button, Image, BoxView, ActivityIndicator, Picker)
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows.Input;

namespace Xamarin.Forms
{
	public class VisualElement : Element, IAnimatable
	{
		public static readonly BindableProperty IsVisibleProperty = BindableProperty.Create("IsVisible", typeof(bool), typeof(VisualElement), true);
		public static readonly BindableProperty IsEnabledProperty = BindableProperty.Create("IsEnabled", typeof(bool), typeof(VisualElement), true);
		public static readonly BindableProperty WidthRequestProperty = BindableProperty.Create("WidthRequest", typeof(double), typeof(VisualElement), -1.0);
		public static readonly BindableProperty HeightRequestProperty = BindableProperty.Create("HeightRequest", typeof(double), typeof(VisualElement), -1.0);
		public static readonly BindableProperty MinimumWidthRequestProperty = BindableProperty.Create("MinimumWidthRequest", typeof(double), typeof(VisualElement), -1.0);
		public static readonly BindableProperty MinimumHeightRequestProperty = BindableProperty.Create("MinimumHeightRequest", typeof(double), typeof(VisualElement), -1.0);
		public static readonly BindableProperty TranslationXProperty = BindableProperty.Create("TranslationX", typeof(double), typeof(VisualElement), 0.0);
		public static readonly BindableProperty TranslationYProperty = BindableProperty.Create("TranslationY", typeof(double), typeof(VisualElement), 0.0);
		public static readonly BindableProperty RotationProperty = BindableProperty.Create("Rotation", typeof(double), typeof(VisualElement), 0.0);
		public static readonly BindableProperty OpacityProperty = BindableProperty.Create("Opacity", typeof(double), typeof(VisualElement), 1.0);
		public static readonly BindableProperty BackgroundColorProperty = BindableProperty.Create("BackgroundColor", typeof(Color), typeof(VisualElement), Color.Default);
		public static readonly BindableProperty StyleProperty = BindableProperty.Create("Style", typeof(Style), typeof(VisualElement), null,
			propertyChanged: (b, o, n) => Style.Switch(b, (Style)o, (Style)n));

		Rectangle bounds = new Rectangle(0, 0, -1, -1);
		ResourceDictionary resources;

		public bool IsVisible { get { return (bool)GetValue(IsVisibleProperty); } set { SetValue(IsVisibleProperty, value); } }
		public bool IsEnabled { get { return (bool)GetValue(IsEnabledProperty); } set { SetValue(IsEnabledProperty, value); } }
		public double WidthRequest { get { return (double)GetValue(WidthRequestProperty); } set { SetValue(WidthRequestProperty, value); } }
		public double HeightRequest { get { return (double)GetValue(HeightRequestProperty); } set { SetValue(HeightRequestProperty, value); } }
		public double MinimumWidthRequest { get { return (double)GetValue(MinimumWidthRequestProperty); } set { SetValue(MinimumWidthRequestProperty, value); } }
		public double MinimumHeightRequest { get { return (double)GetValue(MinimumHeightRequestProperty); } set { SetValue(MinimumHeightRequestProperty, value); } }
		public double TranslationX { get { return (double)GetValue(TranslationXProperty); } set { SetValue(TranslationXProperty, value); } }
		public double TranslationY { get { return (double)GetValue(TranslationYProperty); } set { SetValue(TranslationYProperty, value); } }
		public double Rotation { get { return (double)GetValue(RotationProperty); } set { SetValue(RotationProperty, value); } }
		public double Opacity { get { return (double)GetValue(OpacityProperty); } set { SetValue(OpacityProperty, value); } }
		public Color BackgroundColor { get { return (Color)GetValue(BackgroundColorProperty); } set { SetValue(BackgroundColorProperty, value); } }
		public Style Style { get { return (Style)GetValue(StyleProperty); } set { SetValue(StyleProperty, value); } }

		public ResourceDictionary Resources
		{
			get { return resources ?? (resources = new ResourceDictionary()); }
			set { resources = value; }
		}

		public double Y { get { return bounds.Y; } }
		public double Width { get { return bounds.Width; } }
		public double Height { get { return bounds.Height; } }
		public Rectangle Bounds { get { return bounds; } }

		public bool IsFocused { get; private set; }
		public event EventHandler SizeChanged;

		/// <summary>
		/// Always takes focus and returns true. Xamarin.Forms asks the platform through
		/// FocusChangeRequested, returns its answer (false with no renderer) and raises Focused.
		/// </summary>
		public bool Focus()
		{
			if (IsFocused) return true;
			IsFocused = true;
			OnPropertyChanged("IsFocused");
			return true;
		}

		/// <summary>
		/// Clears focus directly, with no platform request and no Unfocused event as in
		/// Xamarin.Forms.
		/// </summary>
		public void Unfocus()
		{
			if (!IsFocused) return;
			IsFocused = false;
			OnPropertyChanged("IsFocused");
		}

		public void Layout(Rectangle bounds)
		{
			var old = this.bounds;
			if (old == bounds) return;
			this.bounds = bounds;
			if (old.X != bounds.X) OnPropertyChanged("X");
			if (old.Y != bounds.Y) OnPropertyChanged("Y");
			if (old.Width != bounds.Width) OnPropertyChanged("Width");
			if (old.Height != bounds.Height) OnPropertyChanged("Height");
			OnPropertyChanged("Bounds");
			if (old.Width != bounds.Width || old.Height != bounds.Height) SizeAllocated(bounds.Width, bounds.Height);
		}

		public void ForceLayout() { SizeAllocated(Width, Height); }

		void SizeAllocated(double width, double height)
		{
			OnSizeAllocated(width, height);
			var h = SizeChanged; if (h != null) h(this, EventArgs.Empty);
		}

		protected virtual void OnSizeAllocated(double width, double height) { }

		// Gives a child its place in 'region' from its requests, options and margin.
		internal static void PlaceChild(VisualElement child, Rectangle region)
		{
			var view = child as View;
			var margin = view != null ? view.Margin : new Thickness(0);
			region = new Rectangle(region.X + margin.Left, region.Y + margin.Top,
				Math.Max(0, region.Width - margin.HorizontalThickness), Math.Max(0, region.Height - margin.VerticalThickness));
			double w = region.Width, h = region.Height, x = region.X, y = region.Y;
			if (view != null)
			{
				// Fill stretches over the region; other alignments keep the requested size.
				if (child.WidthRequest >= 0 && view.HorizontalOptions.Alignment != LayoutAlignment.Fill) w = Math.Min(child.WidthRequest, region.Width);
				// With no request on an axis, a non-Fill child takes the whole region on that
				// axis, whereas Xamarin.Forms measures the child. For example, a region 300 wide
				// with margins of 10, Center and WidthRequest 100 gives w 100 and x
				// region.X+10+90.
				if (child.HeightRequest >= 0 && view.VerticalOptions.Alignment != LayoutAlignment.Fill) h = Math.Min(child.HeightRequest, region.Height);
				x += Offset(view.HorizontalOptions.Alignment, region.Width - w);
				y += Offset(view.VerticalOptions.Alignment, region.Height - h);
			}
			child.Layout(new Rectangle(x, y, w, h));
		}

		static double Offset(LayoutAlignment a, double free)
		{
			return a == LayoutAlignment.Center ? free / 2 : a == LayoutAlignment.End ? free : 0;
		}
	}

	public class View : VisualElement
	{
		public static readonly BindableProperty HorizontalOptionsProperty = BindableProperty.Create("HorizontalOptions", typeof(LayoutOptions), typeof(View), LayoutOptions.Fill);
		public static readonly BindableProperty VerticalOptionsProperty = BindableProperty.Create("VerticalOptions", typeof(LayoutOptions), typeof(View), LayoutOptions.Fill);
		public static readonly BindableProperty MarginProperty = BindableProperty.Create("Margin", typeof(Thickness), typeof(View), new Thickness(0));

		readonly ObservableCollection<IGestureRecognizer> gestureRecognizers = new ObservableCollection<IGestureRecognizer>();

		public View()
		{
			gestureRecognizers.CollectionChanged += (s, e) =>
			{
				if (e.OldItems != null) foreach (var g in e.OldItems) { var el = g as Element; if (el != null && el.Parent == this) el.Parent = null; }
				if (e.NewItems != null) foreach (var g in e.NewItems) { var el = g as Element; if (el != null) el.Parent = this; }
			};
		}

		public LayoutOptions HorizontalOptions { get { return (LayoutOptions)GetValue(HorizontalOptionsProperty); } set { SetValue(HorizontalOptionsProperty, value); } }
		public LayoutOptions VerticalOptions { get { return (LayoutOptions)GetValue(VerticalOptionsProperty); } set { SetValue(VerticalOptionsProperty, value); } }
		public Thickness Margin { get { return (Thickness)GetValue(MarginProperty); } set { SetValue(MarginProperty, value); } }
		public IList<IGestureRecognizer> GestureRecognizers { get { return gestureRecognizers; } }

		internal override void PropagateBindingContext()
		{
			base.PropagateBindingContext();
			foreach (var g in gestureRecognizers)
			{
				var el = g as BindableObject;
				if (el != null) SetInheritedBindingContext(el, BindingContext);
			}
		}
	}

	[ContentProperty("Text")]
	public class Label : View
	{
		public static readonly BindableProperty TextProperty = BindableProperty.Create("Text", typeof(string), typeof(Label), null);
		/// <summary>
		/// The default is a fixed 14 here, whereas Xamarin.Forms derives it from the platform's
		/// named default size.
		/// </summary>
		public static readonly BindableProperty FontSizeProperty = BindableProperty.Create("FontSize", typeof(double), typeof(Label), 14.0);
		public static readonly BindableProperty FontAttributesProperty = BindableProperty.Create("FontAttributes", typeof(FontAttributes), typeof(Label), FontAttributes.None);
		public static readonly BindableProperty TextColorProperty = BindableProperty.Create("TextColor", typeof(Color), typeof(Label), Color.Default);
		public static readonly BindableProperty LineBreakModeProperty = BindableProperty.Create("LineBreakMode", typeof(LineBreakMode), typeof(Label), LineBreakMode.WordWrap);
		public static readonly BindableProperty HorizontalTextAlignmentProperty = BindableProperty.Create("HorizontalTextAlignment", typeof(TextAlignment), typeof(Label), TextAlignment.Start);
		public static readonly BindableProperty VerticalTextAlignmentProperty = BindableProperty.Create("VerticalTextAlignment", typeof(TextAlignment), typeof(Label), TextAlignment.Start);

		public string Text { get { return (string)GetValue(TextProperty); } set { SetValue(TextProperty, value); } }
		public double FontSize { get { return (double)GetValue(FontSizeProperty); } set { SetValue(FontSizeProperty, value); } }
		public FontAttributes FontAttributes { get { return (FontAttributes)GetValue(FontAttributesProperty); } set { SetValue(FontAttributesProperty, value); } }
		public Color TextColor { get { return (Color)GetValue(TextColorProperty); } set { SetValue(TextColorProperty, value); } }
		public LineBreakMode LineBreakMode { get { return (LineBreakMode)GetValue(LineBreakModeProperty); } set { SetValue(LineBreakModeProperty, value); } }
		public TextAlignment HorizontalTextAlignment { get { return (TextAlignment)GetValue(HorizontalTextAlignmentProperty); } set { SetValue(HorizontalTextAlignmentProperty, value); } }
		public TextAlignment VerticalTextAlignment { get { return (TextAlignment)GetValue(VerticalTextAlignmentProperty); } set { SetValue(VerticalTextAlignmentProperty, value); } }
	}

	public class TextChangedEventArgs : EventArgs
	{
	}

	public class Entry : View
	{
		public static readonly BindableProperty TextProperty = BindableProperty.Create("Text", typeof(string), typeof(Entry), null, BindingMode.TwoWay,
			propertyChanged: (b, o, n) => ((Entry)b).OnTextChanged());
		public static readonly BindableProperty PlaceholderProperty = BindableProperty.Create("Placeholder", typeof(string), typeof(Entry), null);
		public static readonly BindableProperty IsPasswordProperty = BindableProperty.Create("IsPassword", typeof(bool), typeof(Entry), false);
		public static readonly BindableProperty KeyboardProperty = BindableProperty.Create("Keyboard", typeof(Keyboard), typeof(Entry), Keyboard.Default);
		public static readonly BindableProperty TextColorProperty = BindableProperty.Create("TextColor", typeof(Color), typeof(Entry), Color.Default);
		public static readonly BindableProperty FontSizeProperty = BindableProperty.Create("FontSize", typeof(double), typeof(Entry), 14.0);

		public string Text { get { return (string)GetValue(TextProperty); } set { SetValue(TextProperty, value); } }
		public string Placeholder { get { return (string)GetValue(PlaceholderProperty); } set { SetValue(PlaceholderProperty, value); } }
		public bool IsPassword { get { return (bool)GetValue(IsPasswordProperty); } set { SetValue(IsPasswordProperty, value); } }
		public Keyboard Keyboard { get { return (Keyboard)GetValue(KeyboardProperty); } set { SetValue(KeyboardProperty, value); } }
		public Color TextColor { get { return (Color)GetValue(TextColorProperty); } set { SetValue(TextColorProperty, value); } }
		public double FontSize { get { return (double)GetValue(FontSizeProperty); } set { SetValue(FontSizeProperty, value); } }

		public event EventHandler<TextChangedEventArgs> TextChanged;

		void OnTextChanged()
		{
			// Handlers get empty arguments, whereas in Xamarin.Forms TextChangedEventArgs carries
			// OldTextValue and NewTextValue.
			var h = TextChanged; if (h != null) h(this, new TextChangedEventArgs());
		}
	}

	public class Button : View
	{
		public static readonly BindableProperty TextProperty = BindableProperty.Create("Text", typeof(string), typeof(Button), null);
		public static readonly BindableProperty CommandProperty = BindableProperty.Create("Command", typeof(ICommand), typeof(Button), null);
		public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create("CommandParameter", typeof(object), typeof(Button), null);

		public string Text { get { return (string)GetValue(TextProperty); } set { SetValue(TextProperty, value); } }
		public ICommand Command { get { return (ICommand)GetValue(CommandProperty); } set { SetValue(CommandProperty, value); } }
		public object CommandParameter { get { return GetValue(CommandParameterProperty); } set { SetValue(CommandParameterProperty, value); } }

		// A tap on the button: runs Command.
		public void SendClicked()
		{
			// Xamarin.Forms also raises Clicked and keeps IsEnabled in step with the command's
			// CanExecute and CanExecuteChanged. This stub has no Clicked event, leaves IsEnabled
			// alone and checks CanExecute on each tap instead.
			if (!IsEnabled) return;
			var c = Command;
			if (c != null && c.CanExecute(CommandParameter)) c.Execute(CommandParameter);
		}
	}

	public class Image : View
	{
		public static readonly BindableProperty SourceProperty = BindableProperty.Create("Source", typeof(ImageSource), typeof(Image), null);
		public static readonly BindableProperty AspectProperty = BindableProperty.Create("Aspect", typeof(Aspect), typeof(Image), Aspect.AspectFit);
		public static readonly BindableProperty IsOpaqueProperty = BindableProperty.Create("IsOpaque", typeof(bool), typeof(Image), false);

		public ImageSource Source { get { return (ImageSource)GetValue(SourceProperty); } set { SetValue(SourceProperty, value); } }
		public Aspect Aspect { get { return (Aspect)GetValue(AspectProperty); } set { SetValue(AspectProperty, value); } }
		public bool IsOpaque { get { return (bool)GetValue(IsOpaqueProperty); } set { SetValue(IsOpaqueProperty, value); } }
	}

	public abstract class ImageSource : Element
	{
		public static ImageSource FromFile(string file) { return new FileImageSource { File = file }; }
		/// <summary>
		/// Relative URIs are accepted here, whereas Xamarin.Forms throws ArgumentException for
		/// them.
		/// </summary>
		public static ImageSource FromUri(Uri uri) { return new UriImageSource { Uri = uri }; }
	}

	public sealed class FileImageSource : ImageSource
	{
		public static readonly BindableProperty FileProperty = BindableProperty.Create("File", typeof(string), typeof(FileImageSource), null);
		public string File { get { return (string)GetValue(FileProperty); } set { SetValue(FileProperty, value); } }
		public override string ToString() { return File; }
	}

	public sealed class UriImageSource : ImageSource
	{
		public static readonly BindableProperty UriProperty = BindableProperty.Create("Uri", typeof(Uri), typeof(UriImageSource), null);
		public Uri Uri { get { return (Uri)GetValue(UriProperty); } set { SetValue(UriProperty, value); } }
		public override string ToString() { return Uri == null ? null : Uri.ToString(); }
	}

	public class BoxView : View
	{
		public static readonly BindableProperty ColorProperty = BindableProperty.Create("Color", typeof(Color), typeof(BoxView), Color.Default);
		public Color Color { get { return (Color)GetValue(ColorProperty); } set { SetValue(ColorProperty, value); } }
	}

	public class ActivityIndicator : View
	{
		public static readonly BindableProperty IsRunningProperty = BindableProperty.Create("IsRunning", typeof(bool), typeof(ActivityIndicator), false);
		public static readonly BindableProperty ColorProperty = BindableProperty.Create("Color", typeof(Color), typeof(ActivityIndicator), Color.Default);
		public bool IsRunning { get { return (bool)GetValue(IsRunningProperty); } set { SetValue(IsRunningProperty, value); } }
		public Color Color { get { return (Color)GetValue(ColorProperty); } set { SetValue(ColorProperty, value); } }
	}

	public class Picker : View
	{
		public static readonly BindableProperty SelectedIndexProperty = BindableProperty.Create("SelectedIndex", typeof(int), typeof(Picker), -1, BindingMode.TwoWay,
			coerceValue: (b, v) => { var p = (Picker)b; return Math.Max(-1, Math.Min((int)v, p.Items.Count - 1)); },
			propertyChanged: (b, o, n) => { var h = ((Picker)b).SelectedIndexChanged; if (h != null) h(b, EventArgs.Empty); });
		public static readonly BindableProperty TitleProperty = BindableProperty.Create("Title", typeof(string), typeof(Picker), null);

		readonly ObservableCollection<string> items = new ObservableCollection<string>();

		public Picker()
		{
			items.CollectionChanged += (s, e) =>
			{
				int max = items.Count - 1;
				if (SelectedIndex > max) SelectedIndex = max;
			};
		}

		public IList<string> Items { get { return items; } }
		public int SelectedIndex { get { return (int)GetValue(SelectedIndexProperty); } set { SetValue(SelectedIndexProperty, value); } }
		public string Title { get { return (string)GetValue(TitleProperty); } set { SetValue(TitleProperty, value); } }
		public event EventHandler SelectedIndexChanged;
	}
}

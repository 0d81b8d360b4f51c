// Stand-in for Xamarin.Forms: value types, enums, Easing, Keyboard, OnIdiom/OnPlatform, attributes and Xaml interfaces
using System;
using System.Globalization;

namespace Xamarin.Forms
{
	public struct Color
	{
		public double R { get; private set; }
		public double G { get; private set; }
		public double B { get; private set; }
		public double A { get; private set; }
		bool isDefault;

		public Color(double r, double g, double b, double a) : this()
		{
			R = Clamp(r); G = Clamp(g); B = Clamp(b); A = Clamp(a);
		}
		public Color(double r, double g, double b) : this(r, g, b, 1) { }
		public Color(double value) : this(value, value, value, 1) { }
		static double Clamp(double v) { return v < 0 ? 0 : v > 1 ? 1 : v; }

		public static Color Default { get { return new Color { isDefault = true, R = -1, G = -1, B = -1, A = -1 }; } }

		public static Color FromRgba(int r, int g, int b, int a) { return new Color(r / 255.0, g / 255.0, b / 255.0, a / 255.0); }
		public static Color FromRgb(int r, int g, int b) { return FromRgba(r, g, b, 255); }

		public static Color FromHex(string hex)
		{
			if (string.IsNullOrEmpty(hex)) return Default;
			hex = hex.Trim().TrimStart('#');
			if (hex.Length == 3 || hex.Length == 4)
			{
				var exp = "";
				foreach (var c in hex) exp += new string(c, 2);
				hex = exp;
			}
			uint v;
			if (!uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out v)) return Default;
			if (hex.Length == 6) v |= 0xFF000000;
			else if (hex.Length != 8) return Default;
			return FromRgba((int)((v >> 16) & 0xFF), (int)((v >> 8) & 0xFF), (int)(v & 0xFF), (int)(v >> 24));
		}

		public string ToHex()
		{
			if (isDefault) return "default";
			return string.Format("#{0:X2}{1:X2}{2:X2}{3:X2}", (int)Math.Round(A * 255), (int)Math.Round(R * 255), (int)Math.Round(G * 255), (int)Math.Round(B * 255));
		}
		/// <summary>
		/// Gives the #AARRGGBB hex text, or "default". Xamarin.Forms instead returns a bracketed
		/// list of A, R, G, B, hue, saturation and luminosity.
		/// </summary>
		public override string ToString() { return ToHex(); }
		public override bool Equals(object obj) { return obj is Color && this == (Color)obj; }
		public override int GetHashCode() { return (R, G, B, A, isDefault).GetHashCode(); }
		public static bool operator ==(Color a, Color b) { return a.isDefault == b.isDefault && a.R == b.R && a.G == b.G && a.B == b.B && a.A == b.A; }
		public static bool operator !=(Color a, Color b) { return !(a == b); }

		public static readonly Color Transparent = FromRgba(255, 255, 255, 0);
		public static readonly Color Black = FromRgb(0, 0, 0);
		public static readonly Color Blue = FromRgb(0, 0, 255);
		public static readonly Color Gray = FromRgb(128, 128, 128);
		public static readonly Color Red = FromRgb(255, 0, 0);
		public static readonly Color White = FromRgb(255, 255, 255);
	}

	public struct Thickness
	{
		public double Left { get; set; }
		public double Top { get; set; }
		public double Right { get; set; }
		public double Bottom { get; set; }
		public Thickness(double uniformSize) : this(uniformSize, uniformSize, uniformSize, uniformSize) { }
		public Thickness(double horizontalSize, double verticalSize) : this(horizontalSize, verticalSize, horizontalSize, verticalSize) { }
		public Thickness(double left, double top, double right, double bottom) : this() { Left = left; Top = top; Right = right; Bottom = bottom; }
		public double HorizontalThickness { get { return Left + Right; } }
		public double VerticalThickness { get { return Top + Bottom; } }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "{0},{1},{2},{3}", Left, Top, Right, Bottom); }
	}

	public struct Rectangle
	{
		public double X { get; set; }
		public double Y { get; set; }
		public double Width { get; set; }
		public double Height { get; set; }
		public Rectangle(double x, double y, double width, double height) : this() { X = x; Y = y; Width = width; Height = height; }
		public static bool operator ==(Rectangle a, Rectangle b) { return a.X == b.X && a.Y == b.Y && a.Width == b.Width && a.Height == b.Height; }
		public static bool operator !=(Rectangle a, Rectangle b) { return !(a == b); }
		public override bool Equals(object obj) { return obj is Rectangle && this == (Rectangle)obj; }
		public override int GetHashCode() { return (X, Y, Width, Height).GetHashCode(); }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "{{X={0} Y={1} Width={2} Height={3}}}", X, Y, Width, Height); }
	}

	public enum LayoutAlignment { Start, Center, End, Fill }

	public struct LayoutOptions
	{
		public LayoutAlignment Alignment { get; set; }
		public bool Expands { get; set; }
		public LayoutOptions(LayoutAlignment alignment, bool expands) : this() { Alignment = alignment; Expands = expands; }
		public static readonly LayoutOptions Start = new LayoutOptions(LayoutAlignment.Start, false);
		public static readonly LayoutOptions Center = new LayoutOptions(LayoutAlignment.Center, false);
		public static readonly LayoutOptions End = new LayoutOptions(LayoutAlignment.End, false);
		public static readonly LayoutOptions Fill = new LayoutOptions(LayoutAlignment.Fill, false);
		public static readonly LayoutOptions StartAndExpand = new LayoutOptions(LayoutAlignment.Start, true);
		public static readonly LayoutOptions CenterAndExpand = new LayoutOptions(LayoutAlignment.Center, true);
		public static readonly LayoutOptions EndAndExpand = new LayoutOptions(LayoutAlignment.End, true);
		public static readonly LayoutOptions FillAndExpand = new LayoutOptions(LayoutAlignment.Fill, true);
		public override string ToString() { return Alignment + (Expands ? "AndExpand" : ""); }
	}

	public enum GridUnitType { Absolute, Star, Auto }

	public struct GridLength
	{
		public double Value { get; private set; }
		public GridUnitType GridUnitType { get; private set; }
		public GridLength(double value) : this(value, GridUnitType.Absolute) { }
		/// <summary>
		/// No check is made on value here, whereas Xamarin.Forms throws ArgumentException for a
		/// negative or NaN length.
		/// </summary>
		public GridLength(double value, GridUnitType type) : this() { Value = value; GridUnitType = type; }
		public bool IsAbsolute { get { return GridUnitType == GridUnitType.Absolute; } }
		public bool IsStar { get { return GridUnitType == GridUnitType.Star; } }
		public static GridLength Auto { get { return new GridLength(1, GridUnitType.Auto); } }
		public static GridLength Star { get { return new GridLength(1, GridUnitType.Star); } }
		public override string ToString() { return GridUnitType == GridUnitType.Auto ? "Auto" : GridUnitType == GridUnitType.Star ? Value + "*" : Value.ToString(CultureInfo.InvariantCulture); }
	}

	public class Keyboard
	{
		readonly string name;
		Keyboard(string name) { this.name = name; }
		public static Keyboard Default { get; } = new Keyboard("Default");
		public static Keyboard Email { get; } = new Keyboard("Email");
		public static Keyboard Text { get; } = new Keyboard("Text");
		public override string ToString() { return name; }
	}

	[Flags] public enum FontAttributes { None = 0, Bold = 1 }
	public enum NamedSize { Micro, Small, Medium, Large }
	public enum TextAlignment { Start, Center, End }
	public enum LineBreakMode { WordWrap, HeadTruncation, TailTruncation }
	public enum StackOrientation { Vertical, Horizontal }
	public enum Aspect { AspectFit, AspectFill, Fill }
	public enum ScrollToPosition { Start, Center, End }
	public enum ListViewCachingStrategy { RecycleElement }
	[Flags] public enum AbsoluteLayoutFlags { None = 0, XProportional = 1, YProportional = 2, WidthProportional = 4, HeightProportional = 8, PositionProportional = 3, All = ~0 }
	public enum ConstraintType { RelativeToParent }

	/// <summary>
	/// This stub's Easing holds no curve and cannot compute eased values, so Linear and CubicOut
	/// differ only as instances. In Xamarin.Forms, Easing wraps a function that Ease applies.
	/// </summary>
	public class Easing
	{
		public static readonly Easing Linear = new Easing();
		public static readonly Easing CubicOut = new Easing();
	}

	// The phone idiom is the one in force here.
	public class OnIdiom<T>
	{
		public T Phone { get; set; }
		public T Tablet { get; set; }
	}

	// This platform is neither iOS nor Android: the value is Default.
	public class OnPlatform<T>
	{
		public T iOS { get; set; }
		public T Android { get; set; }
		public T Default { get; set; }
	}

	[AttributeUsage(AttributeTargets.Class, Inherited = true)]
	public sealed class ContentPropertyAttribute : Attribute
	{
		public ContentPropertyAttribute(string name) { Name = name; }
		public string Name { get; private set; }
	}
}

namespace Xamarin.Forms.Xaml
{
	public enum XamlCompilationOptions { Compile = 2 }

	[AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Module | AttributeTargets.Class, Inherited = false)]
	public sealed class XamlCompilationAttribute : Attribute
	{
		/// <summary>
		/// The option is ignored and not kept, unlike Xamarin.Forms, which exposes it as
		/// XamlCompilationOptions.
		/// </summary>
		public XamlCompilationAttribute(XamlCompilationOptions xamlCompilationOptions) { }
	}

	public interface IMarkupExtension
	{
		object ProvideValue(IServiceProvider serviceProvider);
	}
}


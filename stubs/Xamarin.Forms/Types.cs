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

		public bool IsDefault { get { return isDefault; } }
		public static Color Default { get { return new Color { isDefault = true, R = -1, G = -1, B = -1, A = -1 }; } }

		public static Color FromRgba(double r, double g, double b, double a) { return new Color(r, g, b, a); }
		public static Color FromRgb(double r, double g, double b) { return new Color(r, g, b, 1); }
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

		public Color MultiplyAlpha(double alpha) { return new Color(R, G, B, A * alpha); }
		public Color WithAlpha(double alpha) { return new Color(R, G, B, alpha); }

		public string ToHex()
		{
			if (isDefault) return "default";
			return string.Format("#{0:X2}{1:X2}{2:X2}{3:X2}", (int)Math.Round(A * 255), (int)Math.Round(R * 255), (int)Math.Round(G * 255), (int)Math.Round(B * 255));
		}
		public override string ToString() { return ToHex(); }
		public override bool Equals(object obj) { return obj is Color && this == (Color)obj; }
		public override int GetHashCode() { return (R, G, B, A, isDefault).GetHashCode(); }
		public static bool operator ==(Color a, Color b) { return a.isDefault == b.isDefault && a.R == b.R && a.G == b.G && a.B == b.B && a.A == b.A; }
		public static bool operator !=(Color a, Color b) { return !(a == b); }

		public static readonly Color Accent = FromRgb(51, 153, 255);
		public static readonly Color Transparent = FromRgba(255, 255, 255, 0);
		public static readonly Color Aqua = FromRgb(0, 255, 255);
		public static readonly Color Black = FromRgb(0, 0, 0);
		public static readonly Color Blue = FromRgb(0, 0, 255);
		public static readonly Color Fuchsia = FromRgb(255, 0, 255);
		public static readonly Color Gray = FromRgb(128, 128, 128);
		public static readonly Color Green = FromRgb(0, 128, 0);
		public static readonly Color Lime = FromRgb(0, 255, 0);
		public static readonly Color Maroon = FromRgb(128, 0, 0);
		public static readonly Color Navy = FromRgb(0, 0, 128);
		public static readonly Color Olive = FromRgb(128, 128, 0);
		public static readonly Color Orange = FromRgb(255, 165, 0);
		public static readonly Color Pink = FromRgb(255, 102, 255);
		public static readonly Color Purple = FromRgb(128, 0, 128);
		public static readonly Color Red = FromRgb(255, 0, 0);
		public static readonly Color Silver = FromRgb(192, 192, 192);
		public static readonly Color Teal = FromRgb(0, 128, 128);
		public static readonly Color White = FromRgb(255, 255, 255);
		public static readonly Color Yellow = FromRgb(255, 255, 0);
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
		public static implicit operator Thickness(double uniformSize) { return new Thickness(uniformSize); }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "{0},{1},{2},{3}", Left, Top, Right, Bottom); }
	}

	public struct Point
	{
		public double X { get; set; }
		public double Y { get; set; }
		public Point(double x, double y) : this() { X = x; Y = y; }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "{{X={0} Y={1}}}", X, Y); }
	}

	public struct Size
	{
		public double Width { get; set; }
		public double Height { get; set; }
		public Size(double width, double height) : this() { Width = width; Height = height; }
		public static readonly Size Zero = new Size();
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "{{Width={0} Height={1}}}", Width, Height); }
	}

	public struct Rectangle
	{
		public double X { get; set; }
		public double Y { get; set; }
		public double Width { get; set; }
		public double Height { get; set; }
		public Rectangle(double x, double y, double width, double height) : this() { X = x; Y = y; Width = width; Height = height; }
		public Rectangle(Point loc, Size sz) : this(loc.X, loc.Y, sz.Width, sz.Height) { }
		public double Left { get { return X; } set { Width += X - value; X = value; } }
		public double Top { get { return Y; } set { Height += Y - value; Y = value; } }
		public double Right { get { return X + Width; } set { Width = value - X; } }
		public double Bottom { get { return Y + Height; } set { Height = value - Y; } }
		public Point Location { get { return new Point(X, Y); } set { X = value.X; Y = value.Y; } }
		public Size Size { get { return new Size(Width, Height); } set { Width = value.Width; Height = value.Height; } }
		public Point Center { get { return new Point(X + Width / 2, Y + Height / 2); } }
		public static readonly Rectangle Zero = new Rectangle();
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
		public GridLength(double value, GridUnitType type) : this() { Value = value; GridUnitType = type; }
		public bool IsAbsolute { get { return GridUnitType == GridUnitType.Absolute; } }
		public bool IsAuto { get { return GridUnitType == GridUnitType.Auto; } }
		public bool IsStar { get { return GridUnitType == GridUnitType.Star; } }
		public static GridLength Auto { get { return new GridLength(1, GridUnitType.Auto); } }
		public static GridLength Star { get { return new GridLength(1, GridUnitType.Star); } }
		public static implicit operator GridLength(double absoluteValue) { return new GridLength(absoluteValue); }
		public override string ToString() { return GridUnitType == GridUnitType.Auto ? "Auto" : GridUnitType == GridUnitType.Star ? Value + "*" : Value.ToString(CultureInfo.InvariantCulture); }
	}

	public class Keyboard
	{
		readonly string name;
		Keyboard(string name) { this.name = name; }
		public static Keyboard Default { get; } = new Keyboard("Default");
		public static Keyboard Plain { get; } = new Keyboard("Plain");
		public static Keyboard Email { get; } = new Keyboard("Email");
		public static Keyboard Numeric { get; } = new Keyboard("Numeric");
		public static Keyboard Text { get; } = new Keyboard("Text");
		public static Keyboard Url { get; } = new Keyboard("Url");
		public static Keyboard Telephone { get; } = new Keyboard("Telephone");
		public static Keyboard Chat { get; } = new Keyboard("Chat");
		public override string ToString() { return name; }
	}

	[Flags] public enum FontAttributes { None = 0, Bold = 1, Italic = 2 }
	public enum NamedSize { Default, Micro, Small, Medium, Large }
	public enum TextAlignment { Start, Center, End }
	public enum LineBreakMode { NoWrap, WordWrap, CharacterWrap, HeadTruncation, TailTruncation, MiddleTruncation }
	public enum StackOrientation { Vertical, Horizontal }
	public enum Aspect { AspectFit, AspectFill, Fill }
	public enum ScrollToPosition { MakeVisible, Start, Center, End }
	public enum ListViewCachingStrategy { RetainElement, RecycleElement, RecycleElementAndDataTemplate }
	public enum SeparatorVisibility { Default, None }
	public enum TargetIdiom { Unsupported, Phone, Tablet, Desktop, TV, Watch }
	[Flags] public enum AbsoluteLayoutFlags { None = 0, XProportional = 1, YProportional = 2, WidthProportional = 4, HeightProportional = 8, PositionProportional = 3, SizeProportional = 12, All = ~0 }
	public enum ConstraintType { RelativeToParent, RelativeToView, Constant }

	public class Easing
	{
		readonly Func<double, double> func;
		public Easing(Func<double, double> easingFunc) { func = easingFunc; }
		public double Ease(double v) { return func(v); }
		public static readonly Easing Linear = new Easing(x => x);
		public static readonly Easing SinOut = new Easing(x => Math.Sin(x * Math.PI * 0.5));
		public static readonly Easing SinIn = new Easing(x => 1 - Math.Cos(x * Math.PI * 0.5));
		public static readonly Easing SinInOut = new Easing(x => -Math.Cos(Math.PI * x) / 2 + 0.5);
		public static readonly Easing CubicIn = new Easing(x => x * x * x);
		public static readonly Easing CubicOut = new Easing(x => Math.Pow(x - 1, 3) + 1);
		public static readonly Easing CubicInOut = new Easing(x => x < 0.5 ? Math.Pow(x * 2, 3) / 2 : (Math.Pow((x - 1) * 2, 3) + 2) / 2);
		public static readonly Easing BounceOut = new Easing(x => x);
		public static readonly Easing BounceIn = new Easing(x => x);
		public static readonly Easing SpringIn = new Easing(x => x * x * ((1.70158 + 1) * x - 1.70158));
		public static readonly Easing SpringOut = new Easing(x => (x - 1) * (x - 1) * ((1.70158 + 1) * (x - 1) + 1.70158) + 1);
		public static implicit operator Easing(Func<double, double> func) { return new Easing(func); }
	}

	// The phone idiom is the one in force here.
	public class OnIdiom<T>
	{
		public T Phone { get; set; }
		public T Tablet { get; set; }
		public T Desktop { get; set; }
		public T TV { get; set; }
		public T Watch { get; set; }
		public static implicit operator T(OnIdiom<T> onIdiom) { return onIdiom.Phone; }
	}

	// This platform is neither iOS nor Android: the value is Default.
	public class OnPlatform<T>
	{
		public T iOS { get; set; }
		public T Android { get; set; }
		public T WinPhone { get; set; }
		public T Default { get; set; }
		public static implicit operator T(OnPlatform<T> onPlatform) { return onPlatform.Default; }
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
	public enum XamlCompilationOptions { Skip = 1, Compile = 2 }

	[AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Module | AttributeTargets.Class, Inherited = false)]
	public sealed class XamlCompilationAttribute : Attribute
	{
		public XamlCompilationAttribute(XamlCompilationOptions xamlCompilationOptions) { XamlCompilationOptions = xamlCompilationOptions; }
		public XamlCompilationOptions XamlCompilationOptions { get; set; }
	}

	public interface IMarkupExtension
	{
		object ProvideValue(IServiceProvider serviceProvider);
	}

	public interface IMarkupExtension<out T> : IMarkupExtension
	{
		new T ProvideValue(IServiceProvider serviceProvider);
	}
}


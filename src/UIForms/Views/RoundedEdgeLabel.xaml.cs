/*
 * Draws a pill-shaped background behind a child label. Draw shrinks the drawing rectangle by the
 * padding and the outline, then traces two semicircular ends joined by straight edges. It fills
 * the shape, or strokes it when OutlineWidth is positive. Changes to Text, FontSize and TextColor
 * are forwarded to the _label element, while changes to OutlineWidth and BackgroundColor request a
 * redraw. GetDrawColor is the hook subclasses override to swap the color.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using NGraphics;

using Color = Xamarin.Forms.Color;
using Point = NGraphics.Point;
using Size = NGraphics.Size;

namespace WelveRel.UIForms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RoundedEdgeLabel : NControl.Abstractions.NControlView
    {
		/// <summary>
		/// Each change is copied to _label, the element declared in the markup.
		/// </summary>
		public static BindableProperty TextProperty = BindableProperty.Create("Text", typeof(string), typeof(RoundedEdgeLabel), "", BindingMode.TwoWay, propertyChanged: (bindable, oldValue, newValue) =>
			{
				((RoundedEdgeLabel)bindable)._label.Text = (string)newValue;
			});

		public string Text
		{
			get { return (string)GetValue(TextProperty); }
			set { SetValue(TextProperty, value); }
		}

		public static BindableProperty FontSizeProperty = BindableProperty.Create("FontSize", typeof(double), typeof(RoundedEdgeLabel), 16.0, BindingMode.TwoWay, propertyChanged: (bindable, oldValue, newValue) =>
			{
				((RoundedEdgeLabel)bindable)._label.FontSize = (double)newValue;
			});

		public double FontSize
		{
			get { return (double)GetValue(FontSizeProperty); }
			set { SetValue(FontSizeProperty, value); }
		}

		public static BindableProperty TextColorProperty = BindableProperty.Create("TextColor", typeof(Color), typeof(RoundedEdgeLabel), Color.Black, BindingMode.TwoWay, propertyChanged: (bindable, oldValue, newValue) =>
			{
				((RoundedEdgeLabel)bindable)._label.TextColor = (Color)newValue;
			});

		public Color TextColor
		{
			get { return (Color)GetValue(TextColorProperty); }
			set { SetValue(TextColorProperty, value); }
		}

		public static readonly BindableProperty OutlineWidthProperty = BindableProperty.Create("OutlineWidth", typeof(int), typeof(RoundedEdgeLabel), 0, BindingMode.TwoWay, propertyChanged: (bindable, oldValue, newValue) =>
			{
				var control = bindable as RoundedEdgeLabel;
				control.Invalidate();
			});

		public int OutlineWidth
		{
			get { return (int)GetValue(OutlineWidthProperty); }
			set { SetValue(OutlineWidthProperty, value); }
		}

		public static BindableProperty BackgroundColorProperty = BindableProperty.Create("BackgroundColor", typeof(Color), typeof(RoundedEdgeLabel), Color.White, BindingMode.TwoWay, propertyChanged: (bindable, oldValue, newValue) =>
			{
				var control = bindable as RoundedEdgeLabel;
				control.Invalidate();
			});

		/// <summary>
		/// Hides the inherited BackgroundColor, so assignments through this type go to
		/// BackgroundColorProperty and trigger a redraw. Code holding a base-type reference still
		/// reaches the inherited property.
		/// </summary>
		public new Color BackgroundColor
		{
			get { return (Color)GetValue(BackgroundColorProperty); }
			set { SetValue(BackgroundColorProperty, value); }
		}

        public RoundedEdgeLabel()
        {
            InitializeComponent();
        }

		public override void Draw(ICanvas canvas, Rect rect)
		{
			base.Draw(canvas, rect);

			// Ratio of canvas units to layout units. For example, a 200x50 rect for a 100x25 view
			// gives 2 on each axis. Padding and outline are scaled by it so they keep their layout
			// size.
			double scaleX = rect.Width / this.Width;
			double scaleY = rect.Height / this.Height;

			var padding = this.Padding;
			padding.Left *= scaleX;
			padding.Right *= scaleX;
			padding.Top *= scaleY;
			padding.Bottom *= scaleY;

			// The outline uses the horizontal scale only, even when the two axes differ.
			double outlineWidth = OutlineWidth * scaleX;

			var color = GetDrawColor();

			Brush brush = null;
			Pen outline = null;

			// Outline and fill are exclusive: a positive width strokes only, and anything else
			// fills.
			if (OutlineWidth > 0)
			{
				outline = new Pen(color, outlineWidth);
			}
			else
			{
				brush = new SolidBrush(color);
			}

			// Insets by half the stroke so the line, which is centered on the path, stays inside
			// the rect. With scale 2, no padding and OutlineWidth 2, a 200x50 rect becomes X+2,
			// Y+2 and 196x46.
			rect.X += padding.Left + (outlineWidth / 2.0);
			rect.Y += padding.Top + (outlineWidth / 2.0);

			rect.Width -= (padding.Left + padding.Right + outlineWidth);
			rect.Height -= (padding.Top + padding.Bottom + outlineWidth);

			// Half the height makes each end a full semicircle; in the example above the radius is
			// 23.
			var radius = rect.Height / 2.0;

			var leftTop = new Point(rect.Left + radius, rect.Top);
			var rightTop = new Point(rect.Left + rect.Width - radius, rect.Top);
			var leftBottom = new Point(rect.Left + radius, rect.Top + rect.Height);
			var rightBottom = new Point(rect.Left + rect.Width - radius, rect.Top + rect.Height);

			var size = new Size(radius, radius);

			// The large-arc flag is set only when running on Android; other platforms pass false.
			var largeArc = Xamarin.Forms.Device.RuntimePlatform == "Android";

			// The path goes from bottom-left up the left arc, along the top, down the right arc
			// and back along the bottom.
			canvas.DrawPath(new PathOp[]
				{
					new MoveTo(leftBottom),
					new ArcTo(size, false, largeArc, leftTop),
					new LineTo(rightTop),
					new ArcTo(size, false, largeArc, rightBottom),
					new LineTo(leftBottom)
				}, outline, brush);

		}

		/// <summary>
		/// Converts the bindable color channel by channel. RoundedEdgeButton overrides this to
		/// return its pressed color.
		/// </summary>
		protected virtual NGraphics.Color GetDrawColor()
		{
			return new NGraphics.Color(BackgroundColor.R, BackgroundColor.G, BackgroundColor.B, BackgroundColor.A);
		}
    }
}

/*
 * Turns the rounded label into a tappable button. The touch callbacks set or clear a pressed flag
 * and request a redraw. While that flag is set, GetDrawColor returns PressedColor instead of the
 * background color. Clicked is raised from an OnTouchesEnded handler registered in the
 * constructor, which first clears the flag.
 */
using System;
using System.Collections.Generic;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using NGraphics;

using Color = Xamarin.Forms.Color;

namespace WelveRel.UIForms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RoundedEdgeButton : RoundedEdgeLabel
    {
		public event EventHandler Clicked;

		/// <summary>
		/// Changing the color redraws at once, so a held press shows the new value.
		/// </summary>
		public static BindableProperty PressedColorProperty = BindableProperty.Create("PressedColor", typeof(Color), typeof(RoundedEdgeButton), Color.Gray, BindingMode.TwoWay, propertyChanged: (bindable, oldValue, newValue) =>
			{
				var control = bindable as RoundedEdgeButton;
				control.Invalidate();
			});

		public Color PressedColor
		{
			get { return (Color)GetValue(PressedColorProperty); }
			set { SetValue(PressedColorProperty, value); }
		}

		/// <summary>
		/// Set only between TouchesBegan and the matching end or cancel, and read by GetDrawColor
		/// on each redraw.
		/// </summary>
		bool pressed = false;

        public RoundedEdgeButton()
        {
			this.OnTouchesEnded += (sender, e) =>
				{
					pressed = false;
					Invalidate();

					if (Clicked != null)
					{
						Clicked(this, new EventArgs());
					}
				};
        }

		protected override NGraphics.Color GetDrawColor()
		{
			if (!pressed)
			{
				return base.GetDrawColor();
			}

			return new NGraphics.Color(PressedColor.R, PressedColor.G, PressedColor.B, PressedColor.A);
		}

		public override bool TouchesBegan(IEnumerable<NGraphics.Point> points)
		{
			base.TouchesBegan(points);
			pressed = true;
			Invalidate();
			return true;
		}

		/// <summary>
		/// Resets the highlight only; in this class Clicked is raised solely from the
		/// OnTouchesEnded handler.
		/// </summary>
		public override bool TouchesCancelled(IEnumerable<NGraphics.Point> points)
		{
			base.TouchesCancelled(points);
			pressed = false;
			Invalidate();
			return true;
		}

		/// <summary>
		/// Clears the highlight and redraws before the base call, so the released look is requested
		/// before any base end handling runs.
		/// </summary>
		public override bool TouchesEnded(IEnumerable<NGraphics.Point> points)
		{
			pressed = false;
			Invalidate();
			base.TouchesEnded(points);
			return true;
		}
    }
}

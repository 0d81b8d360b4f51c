// Stand-in for Xamarin.Forms: Command, gesture recognizers, animations (end at once), effects
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Xamarin.Forms
{
	public class Command : ICommand
	{
		readonly Action<object> execute;

		public Command(Action<object> execute) { if (execute == null) throw new ArgumentNullException("execute"); this.execute = execute; }
		public Command(Action execute) : this(o => execute()) { if (execute == null) throw new ArgumentNullException("execute"); }

		public event EventHandler CanExecuteChanged;
		public bool CanExecute(object parameter) { return true; }
		public void Execute(object parameter) { execute(parameter); }
	}

	public sealed class Command<T> : Command
	{
		public Command(Action<T> execute) : base(o => execute((T)o)) { }
	}

	public interface IGestureRecognizer { }

	public class GestureRecognizer : Element, IGestureRecognizer { }

	/// <summary>
	/// Has no Parameter here, unlike Xamarin.Forms, where it carries the recognizer's
	/// CommandParameter.
	/// </summary>
	public class TappedEventArgs : EventArgs
	{
	}

	public sealed class TapGestureRecognizer : GestureRecognizer
	{
		public static readonly BindableProperty CommandProperty = BindableProperty.Create("Command", typeof(ICommand), typeof(TapGestureRecognizer), null);
		public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create("CommandParameter", typeof(object), typeof(TapGestureRecognizer), null);

		public ICommand Command { get { return (ICommand)GetValue(CommandProperty); } set { SetValue(CommandProperty, value); } }
		public object CommandParameter { get { return GetValue(CommandParameterProperty); } set { SetValue(CommandParameterProperty, value); } }

		public event EventHandler Tapped;

		// A tap on 'sender': runs Command with CommandParameter and raises Tapped.
		public void SendTapped(View sender)
		{
			var c = Command;
			if (c != null && c.CanExecute(CommandParameter)) c.Execute(CommandParameter);
			var h = Tapped; if (h != null) h(sender, new TappedEventArgs());
		}
	}

	public interface IAnimatable
	{
	}

	public static class AnimationExtensions
	{
		/// <summary>
		/// Always false in this stub, unlike Xamarin.Forms, which reports whether the animation
		/// with that handle is running.
		/// </summary>
		public static bool AnimationIsRunning(this IAnimatable self, string handle) { return false; }
		public static bool AbortAnimation(this IAnimatable self, string handle) { return false; }
	}

	// Animations end at once at their target values.
	public static class ViewExtensions
	{
		static Task<bool> Done() { return Task.FromResult(false); }
		public static Task<bool> TranslateTo(this VisualElement view, double x, double y, uint length = 250, Easing easing = null) { view.TranslationX = x; view.TranslationY = y; return Done(); }
		public static Task<bool> FadeTo(this VisualElement view, double opacity, uint length = 250, Easing easing = null) { view.Opacity = opacity; return Done(); }
	}

	public class Effect
	{
		internal Effect() { }
	}

	public class RoutingEffect : Effect
	{
		/// <summary>
		/// The id is ignored here, unlike Xamarin.Forms, which resolves it to a registered platform
		/// effect.
		/// </summary>
		protected RoutingEffect(string effectId) { }
	}
}

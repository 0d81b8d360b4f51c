// Stand-in for Xamarin.Forms: BindableObject, BindableProperty, BindingMode
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Xamarin.Forms
{
	public enum BindingMode { Default, TwoWay, OneWay, OneWayToSource, OneTime }

	public sealed class BindableProperty
	{
		public delegate void BindingPropertyChangedDelegate(BindableObject bindable, object oldValue, object newValue);
		public delegate bool ValidateValueDelegate(BindableObject bindable, object value);
		public delegate object CoerceValueDelegate(BindableObject bindable, object value);
		public delegate void BindingPropertyChangedDelegate<in TPropertyType>(BindableObject bindable, TPropertyType oldValue, TPropertyType newValue);
		public delegate bool ValidateValueDelegate<in TPropertyType>(BindableObject bindable, TPropertyType value);

		public string PropertyName { get; private set; }
		public Type ReturnType { get; private set; }
		public Type DeclaringType { get; private set; }
		public object DefaultValue { get; private set; }
		public BindingMode DefaultBindingMode { get; private set; }
		internal bool IsAttached;
		internal BindingPropertyChangedDelegate Changed;
		internal ValidateValueDelegate Validate;
		internal CoerceValueDelegate Coerce;

		BindableProperty(string name, Type returnType, Type declaringType, object defaultValue, BindingMode mode,
			ValidateValueDelegate validate, BindingPropertyChangedDelegate changed, CoerceValueDelegate coerce)
		{
			PropertyName = name; ReturnType = returnType; DeclaringType = declaringType;
			if (defaultValue == null && returnType.IsValueType) defaultValue = Activator.CreateInstance(returnType);
			else if (defaultValue != null && !returnType.IsInstanceOfType(defaultValue)) defaultValue = BindingExpression.ConvertTo(defaultValue, returnType);
			DefaultValue = defaultValue;
			DefaultBindingMode = mode == BindingMode.Default ? BindingMode.OneWay : mode;
			Validate = validate; Changed = changed; Coerce = coerce;
		}

		public static BindableProperty Create(string propertyName, Type returnType, Type declaringType, object defaultValue = null,
			BindingMode defaultBindingMode = BindingMode.OneWay, ValidateValueDelegate validateValue = null,
			BindingPropertyChangedDelegate propertyChanged = null, BindingPropertyChangedDelegate propertyChanging = null,
			CoerceValueDelegate coerceValue = null)
		{
			// The propertyChanging callback is accepted but never passed on, so it is never called
			// here, unlike Xamarin.Forms, which calls it before the value changes.
			return new BindableProperty(propertyName, returnType, declaringType, defaultValue, defaultBindingMode, validateValue, propertyChanged, coerceValue);
		}

		public static BindableProperty CreateAttached(string propertyName, Type returnType, Type declaringType, object defaultValue,
			BindingMode defaultBindingMode = BindingMode.OneWay, ValidateValueDelegate validateValue = null,
			BindingPropertyChangedDelegate propertyChanged = null, BindingPropertyChangedDelegate propertyChanging = null,
			CoerceValueDelegate coerceValue = null)
		{
			var p = Create(propertyName, returnType, declaringType, defaultValue, defaultBindingMode, validateValue, propertyChanged, propertyChanging, coerceValue);
			p.IsAttached = true;
			return p;
		}

		public static BindableProperty Create<TDeclarer, TPropertyType>(Expression<Func<TDeclarer, TPropertyType>> getter, TPropertyType defaultValue,
			BindingMode defaultBindingMode = BindingMode.OneWay, ValidateValueDelegate<TPropertyType> validateValue = null,
			BindingPropertyChangedDelegate<TPropertyType> propertyChanged = null, BindingPropertyChangedDelegate<TPropertyType> propertyChanging = null)
			where TDeclarer : BindableObject
		{
			var member = getter.Body as MemberExpression;
			if (member == null) throw new ArgumentException("getter must be a property access", "getter");
			// Here too the propertyChanging callback is dropped, unlike Xamarin.Forms.
			return Create(member.Member.Name, typeof(TPropertyType), typeof(TDeclarer), defaultValue, defaultBindingMode,
				validateValue == null ? null : (ValidateValueDelegate)((b, v) => validateValue(b, (TPropertyType)v)),
				propertyChanged == null ? null : (BindingPropertyChangedDelegate)((b, o, n) => propertyChanged(b, (TPropertyType)o, (TPropertyType)n)));
		}

		public override string ToString() { return DeclaringType.Name + "." + PropertyName; }
	}

	public abstract class BindableObject : INotifyPropertyChanged
	{
		internal sealed class Slot
		{
			public object Value;
			public bool IsSet;       // a value (local, style or binding) is stored
			public bool FromStyle;   // the value came from a style setter
			public BindingExpression Binding;
		}

		readonly Dictionary<BindableProperty, Slot> slots = new Dictionary<BindableProperty, Slot>();
		internal bool BindingContextIsLocal;

		public static readonly BindableProperty BindingContextProperty = BindableProperty.Create("BindingContext", typeof(object), typeof(BindableObject), null,
			propertyChanged: (b, o, n) => b.BindingContextChangedCore());

		public event PropertyChangedEventHandler PropertyChanged;

		public object BindingContext
		{
			get { return GetValue(BindingContextProperty); }
			set { BindingContextIsLocal = true; SetValue(BindingContextProperty, value); }
		}

		internal Slot GetSlot(BindableProperty p, bool create)
		{
			Slot s;
			if (!slots.TryGetValue(p, out s) && create) slots[p] = s = new Slot();
			return s;
		}

		internal IEnumerable<KeyValuePair<BindableProperty, Slot>> Slots { get { return new List<KeyValuePair<BindableProperty, Slot>>(slots); } }

		public object GetValue(BindableProperty property)
		{
			if (property == null) throw new ArgumentNullException("property");
			var s = GetSlot(property, false);
			return s != null && s.IsSet ? s.Value : property.DefaultValue;
		}

		public void SetValue(BindableProperty property, object value)
		{
			var s = GetSlot(property, true);
			// A local value replaces a one-way binding, as in Xamarin.Forms.
			if (s.Binding != null && !s.Binding.IsTwoWayOrToSource) { s.Binding.Detach(); s.Binding = null; }
			SetValueCore(property, value, false, true);
		}

		internal void SetValueFromStyle(BindableProperty property, object value)
		{
			value = BindingExpression.ConvertTo(value, property.ReturnType);
			if (value != null && !property.ReturnType.IsInstanceOfType(value)) return;
			var s = GetSlot(property, true);
			if (s.IsSet && !s.FromStyle) return; // a local value wins
			SetValueCore(property, value, true, false);
		}

		internal void SetValueFromBinding(BindableProperty property, object value)
		{
			value = BindingExpression.ConvertTo(value, property.ReturnType);
			if (value != null && !property.ReturnType.IsInstanceOfType(value)) return; // unconvertible: ignored
			SetValueCore(property, value, false, false);
		}

		internal void SetValueCore(BindableProperty property, object value, bool fromStyle, bool pushToSource)
		{
			if (property == null) throw new ArgumentNullException("property");
			value = BindingExpression.ConvertTo(value, property.ReturnType);
			if (value != null && !property.ReturnType.IsInstanceOfType(value))
				throw new ArgumentException("Value of type " + value.GetType() + " does not fit " + property, "value");
			if (property.Coerce != null) value = property.Coerce(this, value);
			if (property.Validate != null && !property.Validate(this, value))
				throw new ArgumentException("Value is an invalid value for " + property.PropertyName, "value");
			var s = GetSlot(property, true);
			object old = s.IsSet ? s.Value : property.DefaultValue;
			bool same = Equals(old, value);
			s.FromStyle = fromStyle;
			if (same) { s.Value = value; s.IsSet = true; return; }
			// No PropertyChanging event or OnPropertyChanging call precedes the change in this
			// stub, whereas Xamarin.Forms raises PropertyChanging before storing a new value.
			s.Value = value; s.IsSet = true;
			if (s.Binding != null && s.Binding.IsTwoWayOrToSource && !s.Binding.Applying) s.Binding.PushToSource(value);
			if (property.Changed != null) property.Changed(this, old, value);
			OnPropertyChanged(property.PropertyName);
		}

		public void ClearValue(BindableProperty property)
		{
			var s = GetSlot(property, false);
			if (s == null || !s.IsSet) return;
			object old = s.Value;
			s.IsSet = false; s.Value = null; s.FromStyle = false;
			if (!Equals(old, property.DefaultValue))
			{
				if (property.Changed != null) property.Changed(this, old, property.DefaultValue);
				OnPropertyChanged(property.PropertyName);
			}
		}

		public void SetBinding(BindableProperty targetProperty, BindingBase binding)
		{
			if (targetProperty == null) throw new ArgumentNullException("targetProperty");
			if (binding == null) throw new ArgumentNullException("binding");
			var s = GetSlot(targetProperty, true);
			if (s.Binding != null) s.Binding.Detach();
			// The cast to Binding throws InvalidCastException for any other BindingBase, such as a
			// TemplateBinding, which Xamarin.Forms accepts.
			s.Binding = new BindingExpression(this, targetProperty, (Binding)binding);
			s.Binding.Apply();
		}

		void BindingContextChangedCore()
		{
			foreach (var kv in Slots)
				if (kv.Value.Binding != null && kv.Key != BindingContextProperty) kv.Value.Binding.Apply();
			PropagateBindingContext();
			OnBindingContextChanged();
		}

		// Sets the context a child inherits from its parent, unless the child has its own.
		internal static void SetInheritedBindingContext(BindableObject bindable, object value)
		{
			if (bindable == null || bindable.BindingContextIsLocal) return;
			var s = bindable.GetSlot(BindingContextProperty, false);
			if (s != null && s.Binding != null) return;
			bindable.SetValueCore(BindingContextProperty, value, false, false);
		}

		internal virtual void PropagateBindingContext() { }

		/// <summary>
		/// Empty here. In Xamarin.Forms the base method raises the BindingContextChanged event,
		/// which this stub does not declare.
		/// </summary>
		protected virtual void OnBindingContextChanged()
		{
		}

		protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			var h = PropertyChanged;
			if (h != null) h(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}

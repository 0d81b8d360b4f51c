// Stand-in for Xamarin.Forms: Binding, BindingBase, IValueConverter and the binding engine
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace Xamarin.Forms
{
	public interface IValueConverter
	{
		object Convert(object value, Type targetType, object parameter, CultureInfo culture);
		object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
	}

	public abstract class BindingBase
	{
		public BindingMode Mode { get; set; }
		public string StringFormat { get; set; }
	}

	public sealed class Binding : BindingBase
	{
		public Binding() { Path = "."; }
		public Binding(string path, BindingMode mode = BindingMode.Default, IValueConverter converter = null, object converterParameter = null, string stringFormat = null, object source = null)
		{
			Path = path; Mode = mode; Converter = converter; ConverterParameter = converterParameter; StringFormat = stringFormat; Source = source;
		}
		public string Path { get; set; }
		public IValueConverter Converter { get; set; }
		public object ConverterParameter { get; set; }
		public object Source { get; set; }
	}

	// One applied binding: target property <- source path (and back for TwoWay).
	internal sealed class BindingExpression
	{
		readonly BindableObject target;
		readonly BindableProperty property;
		readonly Binding binding;
		readonly List<KeyValuePair<INotifyPropertyChanged, PropertyChangedEventHandler>> subscriptions = new List<KeyValuePair<INotifyPropertyChanged, PropertyChangedEventHandler>>();
		object leafOwner;
		PropertyInfo leafProperty;
		internal bool Applying;

		public BindingExpression(BindableObject target, BindableProperty property, Binding binding)
		{
			this.target = target; this.property = property; this.binding = binding;
		}

		BindingMode Mode { get { return binding.Mode == BindingMode.Default ? property.DefaultBindingMode : binding.Mode; } }
		public bool IsTwoWayOrToSource { get { return Mode == BindingMode.TwoWay || Mode == BindingMode.OneWayToSource; } }

		string[] Parts
		{
			get
			{
				var path = (binding.Path ?? "").Trim();
				if (path == "" || path == ".") return new string[0];
				// The path is split only on dots, and FindProperty skips indexed properties, so an
				// indexer part such as Items[0] resolves to nothing here, while Xamarin.Forms
				// binding paths support indexers.
				return path.Split('.').Select(p => p.Trim()).Where(p => p.Length > 0).ToArray();
			}
		}

		public void Detach()
		{
			foreach (var kv in subscriptions) kv.Key.PropertyChanged -= kv.Value;
			subscriptions.Clear();
			leafOwner = null; leafProperty = null;
		}

		public void Apply()
		{
			Detach();
			object current = binding.Source ?? target.BindingContext;
			var parts = Parts;
			bool resolved = true;
			for (int i = 0; i < parts.Length; i++)
			{
				if (current == null) { resolved = false; break; }
				if (Mode != BindingMode.OneTime) Subscribe(current, parts[i]);
				var pi = FindProperty(current.GetType(), parts[i]);
				if (pi == null) return; // a path to a missing property is ignored
				if (i == parts.Length - 1) { leafOwner = current; leafProperty = pi; }
				current = pi.CanRead ? pi.GetValue(current, null) : null;
			}
			if (Mode == BindingMode.OneWayToSource) return;
			object value = resolved ? current : property.DefaultValue; // a null on the way gives the default
			if (resolved && binding.Converter != null)
				value = binding.Converter.Convert(value, property.ReturnType, binding.ConverterParameter, CultureInfo.CurrentUICulture);
			if (resolved && binding.StringFormat != null && value != null) value = string.Format(binding.StringFormat, value);
			Applying = true;
			try { target.SetValueFromBinding(property, value); }
			finally { Applying = false; }
		}

		void Subscribe(object obj, string name)
		{
			var npc = obj as INotifyPropertyChanged;
			if (npc == null) return;
			PropertyChangedEventHandler h = (s, e) =>
			{
				if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == name) Apply();
			};
			npc.PropertyChanged += h;
			subscriptions.Add(new KeyValuePair<INotifyPropertyChanged, PropertyChangedEventHandler>(npc, h));
		}

		static PropertyInfo FindProperty(Type t, string name)
		{
			for (; t != null; t = t.BaseType)
			{
				var pi = t.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				if (pi != null && pi.GetIndexParameters().Length == 0) return pi;
			}
			return null;
		}

		public void PushToSource(object value)
		{
			if (!IsTwoWayOrToSource || leafOwner == null || leafProperty == null || !leafProperty.CanWrite) return;
			if (binding.Converter != null)
				value = binding.Converter.ConvertBack(value, leafProperty.PropertyType, binding.ConverterParameter, CultureInfo.CurrentUICulture);
			try { leafProperty.SetValue(leafOwner, ConvertTo(value, leafProperty.PropertyType), null); }
			catch (Exception) { }
		}

		// Converts a value to the given type as far as it can (null -> default, implicit operators, IConvertible, enums).
		internal static object ConvertTo(object value, Type type)
		{
			if (type == null || type == typeof(object)) return value;
			if (value == null) return type.IsValueType && Nullable.GetUnderlyingType(type) == null ? Activator.CreateInstance(type) : null;
			if (type.IsInstanceOfType(value)) return value;
			var under = Nullable.GetUnderlyingType(type) ?? type;
			if (under.IsInstanceOfType(value)) return value;
			foreach (var t in new[] { under, value.GetType() })
				foreach (var m in t.GetMethods(BindingFlags.Public | BindingFlags.Static))
					if ((m.Name == "op_Implicit" || m.Name == "op_Explicit") && m.ReturnType == under)
					{
						var ps = m.GetParameters();
						if (ps.Length == 1 && ps[0].ParameterType.IsInstanceOfType(value)) return m.Invoke(null, new[] { value });
					}
			try
			{
				if (under == typeof(string)) return System.Convert.ToString(value, CultureInfo.CurrentCulture);
				if (under.IsEnum)
				{
					if (value is string) return Enum.Parse(under, (string)value, true);
					return Enum.ToObject(under, value);
				}
				if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(under))
					return System.Convert.ChangeType(value, under, CultureInfo.InvariantCulture);
			}
			catch (Exception) { }
			return value;
		}
	}
}

namespace Xamarin.Forms
{
	public static class BindableObjectExtensions
	{
		public static void SetBinding(this BindableObject self, BindableProperty targetProperty, string path, BindingMode mode = BindingMode.Default, IValueConverter converter = null, string stringFormat = null)
		{
			self.SetBinding(targetProperty, new Binding(path, mode, converter, null, stringFormat));
		}
	}
}

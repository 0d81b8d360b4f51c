// Stand-in for Xamarin.Forms: Style, Setter, ResourceDictionary
using System;
using System.Collections;
using System.Collections.Generic;

namespace Xamarin.Forms
{
	public sealed class Setter
	{
		public BindableProperty Property { get; set; }
		public object Value { get; set; }
	}

	[ContentProperty("Setters")]
	public sealed class Style
	{
		readonly List<Setter> setters = new List<Setter>();
		public Style() { }
		/// <summary>
		/// Unlike Xamarin.Forms, which requires a non-null target type here and keeps TargetType
		/// read-only, this stub allows null, adds a parameterless constructor and lets TargetType
		/// be set.
		/// </summary>
		public Style(Type targetType) { TargetType = targetType; }
		public Type TargetType { get; set; }
		public IList<Setter> Setters { get { return setters; } }

		// Takes away what the old style set, then applies the new one (local values win over both).
		internal static void Switch(BindableObject target, Style oldStyle, Style newStyle)
		{
			if (oldStyle != null)
				foreach (var s in oldStyle.setters)
				{
					if (s.Property == null) continue;
					var slot = target.GetSlot(s.Property, false);
					if (slot != null && slot.IsSet && slot.FromStyle) target.ClearValue(s.Property);
				}
			// No TargetType check is made against the target here, whereas Xamarin.Forms throws
			// InvalidOperationException on a mismatch.
			if (newStyle != null)
				foreach (var s in newStyle.setters)
					if (s.Property != null) target.SetValueFromStyle(s.Property, s.Value);
		}
	}

	public class ResourceDictionary : IDictionary<string, object>
	{
		readonly Dictionary<string, object> inner = new Dictionary<string, object>();

		public object this[string key]
		{
			get
			{
				object v;
				if (inner.TryGetValue(key, out v)) return v;
				throw new KeyNotFoundException("The resource '" + key + "' is not present in the dictionary.");
			}
			set { inner[key] = value; }
		}

		public ICollection<string> Keys { get { return inner.Keys; } }
		public ICollection<object> Values { get { return inner.Values; } }
		public int Count { get { return inner.Count; } }
		public bool IsReadOnly { get { return false; } }
		public void Add(string key, object value) { inner.Add(key, value); }
		public bool ContainsKey(string key) { return inner.ContainsKey(key); }
		public bool Remove(string key) { return inner.Remove(key); }
		public bool TryGetValue(string key, out object value) { return inner.TryGetValue(key, out value); }
		public void Clear() { inner.Clear(); }
		public IEnumerator<KeyValuePair<string, object>> GetEnumerator() { return inner.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return inner.GetEnumerator(); }
		void ICollection<KeyValuePair<string, object>>.Add(KeyValuePair<string, object> item) { inner.Add(item.Key, item.Value); }
		bool ICollection<KeyValuePair<string, object>>.Contains(KeyValuePair<string, object> item) { return ((ICollection<KeyValuePair<string, object>>)inner).Contains(item); }
		void ICollection<KeyValuePair<string, object>>.CopyTo(KeyValuePair<string, object>[] array, int index) { ((ICollection<KeyValuePair<string, object>>)inner).CopyTo(array, index); }
		bool ICollection<KeyValuePair<string, object>>.Remove(KeyValuePair<string, object> item) { return ((ICollection<KeyValuePair<string, object>>)inner).Remove(item); }
	}
}

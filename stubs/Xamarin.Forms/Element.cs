// Stand-in for Xamarin.Forms: Element, the element tree and its name scope
using System;
using System.Collections.Generic;

namespace Xamarin.Forms
{
	public abstract class Element : BindableObject
	{
		Element parent;
		Dictionary<string, object> nameScope;

		// x:Name entries of a XAML root (filled by the XAML loader).
		internal Dictionary<string, object> NameScope
		{
			get { return nameScope ?? (nameScope = new Dictionary<string, object>()); }
		}
		internal bool HasNameScope { get { return nameScope != null; } }

		public string StyleId { get; set; }

		public Element Parent
		{
			get { return parent; }
			set
			{
				if (parent == value) return;
				parent = value;
				if (value != null) SetInheritedBindingContext(this, value.BindingContext);
				OnPropertyChanged("Parent");
			}
		}

		// The logical children the console renderer walks (and BindingContext flows to).
		internal virtual IEnumerable<Element> LogicalChildrenInternal { get { return new Element[0]; } }

		internal override void PropagateBindingContext()
		{
			foreach (var child in LogicalChildrenInternal)
				if (child != null) SetInheritedBindingContext(child, BindingContext);
		}

		// Makes 'child' a logical child of this element (or releases the old one).
		internal void Adopt(Element oldChild, Element newChild)
		{
			if (oldChild != null && oldChild.Parent == this) oldChild.Parent = null;
			if (newChild != null) newChild.Parent = this;
		}
	}

	public static class NameScopeExtensions
	{
		public static T FindByName<T>(this Element element, string name)
		{
			for (var e = element; e != null; e = e.Parent)
			{
				object o;
				if (e.HasNameScope && e.NameScope.TryGetValue(name, out o)) return o is T ? (T)o : default(T);
			}
			return default(T);
		}
	}
}

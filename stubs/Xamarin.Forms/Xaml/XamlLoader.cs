// Stand-in for Xamarin.Forms.Xaml: the run-time XAML loader (Extensions.LoadFromXaml)
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;

namespace Xamarin.Forms.Xaml
{
    public static class Extensions
    {
        // Builds the XAML's element tree onto 'view' (the root element's attributes and children apply to it).
        public static TXaml LoadFromXaml<TXaml>(this TXaml view, string xaml)
        {
            XElement root = XDocument.Parse(xaml, LoadOptions.SetLineInfo).Root;
            XamlBuilder.AddHint(view.GetType().Assembly);
            new XamlBuilder(view, new List<object>()).Fill(view, root);
            return view;
        }
    }

    sealed class NullServiceProvider : IServiceProvider
    {
        /// <summary>
        /// Every service request gets null here. Xamarin.Forms instead gives markup extensions a
        /// provider with services such as IProvideValueTarget and IXamlTypeResolver, so an
        /// extension that depends on those services gets no target or type resolver in this stub.
        /// </summary>
        public object GetService(Type serviceType) { return null; }
    }

    sealed class XamlBuilder
    {
        const string FormsNs = "http://xamarin.com/schemas/2014/forms", XNs = "http://schemas.microsoft.com/winfx/2009/xaml";
        const BindingFlags PublicStatic = BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly;
        const BindingFlags PublicInstance = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
        static readonly List<Assembly> hints = new List<Assembly>();
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        object root;                       // the object x:Name entries and event handlers belong to
        XElement templateTop;              // for DataTemplate content: the element that becomes the root
        readonly List<object> scopes;      // objects being built, outermost first (StaticResource lookup)
        readonly Stack<Type> styleTargets = new Stack<Type>();

        internal XamlBuilder(object root, List<object> scopes) { this.root = root; this.scopes = scopes; }

        internal static void AddHint(Assembly a) { lock (hints) if (!hints.Contains(a)) hints.Add(a); }

        static XName X(string name) { return XName.Get(name, XNs); }

        // ---- elements ----

        object Create(XElement e)
        {
            Type t = ResolveType(e.Name, (string)e.Attribute(X("TypeArguments")), e);
            if (t == typeof(DataTemplate))
            {
                XElement child = e.Elements().SingleOrDefault();
                if (child == null) throw new XamlParseException("DataTemplate needs one child element", e);
                var snapshot = scopes.ToList();
                return new DataTemplate(() => new XamlBuilder(null, new List<object>(snapshot)) { templateTop = child }.Create(child));
            }
            if (t == typeof(Setter)) return CreateSetter(e);
            bool hasKids = e.Elements().Any(c => c.Name != X("Arguments"));
            string text = hasKids ? "" : string.Concat(e.Nodes().OfType<XText>().Select(n => n.Value)).Trim();
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || (text.Length > 0 && ContentPropertyOf(t) == null))
                return FromString(text, t, e);
            object obj;
            XElement args = e.Element(X("Arguments"));
            string target = (string)e.Attribute("TargetType");
            if (args != null) obj = Activator.CreateInstance(t, args.Elements().Select(Create).ToArray());
            else if (t.GetConstructor(Type.EmptyTypes) == null && target != null && t.GetConstructor(new[] { typeof(Type) }) != null)
                obj = Activator.CreateInstance(t, ParseType(target, e));
            else obj = Activator.CreateInstance(t);
            if (root == null && e == templateTop) root = obj;
            Fill(obj, e);
            return obj;
        }

        internal void Fill(object obj, XElement e)
        {
            scopes.Add(obj);
            try
            {
                foreach (XAttribute a in e.Attributes())
                {
                    if (a.IsNamespaceDeclaration) continue;
                    if (a.Name.Namespace == XNs)
                    {
                        if (a.Name.LocalName == "Name") RegisterName(a.Value, obj);
                        continue;   // x:Class, x:Key, x:TypeArguments, x:FieldModifier
                    }
                    if (obj is Style && a.Name.LocalName == "TargetType" && ((Style)obj).TargetType != null) continue;
                    Guard(a, () => SetAttribute(obj, a, e));
                }
                if (obj is Style) styleTargets.Push(((Style)obj).TargetType);
                var content = new List<XElement>();
                foreach (XElement c in e.Elements())
                {
                    if (c.Name == X("Arguments")) continue;
                    int dot = c.Name.LocalName.IndexOf('.');
                    if (dot < 0) { content.Add(c); continue; }
                    Guard(c, () =>
                    {
                        Type owner = ResolveType(XName.Get(c.Name.LocalName.Substring(0, dot), c.Name.NamespaceName), null, c);
                        SetElements(obj, owner.IsInstanceOfType(obj) ? null : owner, c.Name.LocalName.Substring(dot + 1), c.Elements().ToList(), c);
                    });
                }
                if (content.Count > 0)
                {
                    if (obj is ResourceDictionary)
                        foreach (XElement c in content) Guard(c, () => AddTo(obj, Create(c), c));
                    else
                    {
                        string cp = ContentPropertyOf(obj.GetType());
                        if (cp == null) throw new XamlParseException(obj.GetType().FullName + " has no content property for child <" + content[0].Name.LocalName + ">", content[0]);
                        SetElements(obj, null, cp, content, e);
                    }
                }
                else if (!e.HasElements && e.Value.Trim().Length > 0 && ContentPropertyOf(obj.GetType()) != null)
                    Guard(e, () => Assign(obj, null, ContentPropertyOf(obj.GetType()), e.Value.Trim(), e));
            }
            finally
            {
                scopes.RemoveAt(scopes.Count - 1);
                if (obj is Style && styleTargets.Count > 0) styleTargets.Pop();
            }
        }

        // Sets property 'name' (of obj, or attached of 'owner') from child elements: a collection gets each added.
        void SetElements(object obj, Type owner, string name, List<XElement> kids, XElement ctx)
        {
            if (kids.Count == 0)
            {
                string text = ctx.Value.Trim();
                if (text.Length > 0) Assign(obj, owner, name, text, ctx);
                return;
            }
            PropertyInfo pi = owner == null ? FindProperty(obj.GetType(), name) : null;
            bool enumerable = pi != null && pi.PropertyType != typeof(string) && typeof(IEnumerable).IsAssignableFrom(pi.PropertyType);
            foreach (XElement k in kids)
                Guard(k, () =>
                {
                    object v = Create(k);
                    if (enumerable && !(pi.CanWrite && kids.Count == 1 && pi.PropertyType.IsInstanceOfType(v)))
                    {
                        object coll = pi.GetValue(obj);
                        if (coll == null)
                        {
                            if (!pi.CanWrite) throw new XamlParseException("Collection property " + name + " is null", k);
                            pi.SetValue(obj, coll = Activator.CreateInstance(pi.PropertyType));
                        }
                        AddTo(coll, v, k);
                    }
                    else if (kids.Count > 1) throw new XamlParseException("Property " + name + " takes a single value", k);
                    else Assign(obj, owner, name, v, k);
                });
        }

        void AddTo(object coll, object v, XElement k)
        {
            var rd = coll as ResourceDictionary;
            if (rd != null)
            {
                string key = (string)k.Attribute(X("Key"));
                if (key == null && v is Style) key = ((Style)v).TargetType.FullName;
                if (key == null) throw new XamlParseException("Resource <" + k.Name.LocalName + "> has no x:Key", k);
                rd[key] = v;
                return;
            }
            Type ic = coll.GetType().GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(ICollection<>));
            if (ic != null)
            {
                ic.GetMethod("Add").Invoke(coll, new[] { ConvertTo(v, ic.GetGenericArguments()[0], k) });
                return;
            }
            var list = coll as IList;
            if (list == null) throw new XamlParseException("Cannot add <" + k.Name.LocalName + "> to " + coll.GetType().FullName, k);
            list.Add(v);
        }

        object CreateSetter(XElement e)
        {
            string pname = (string)e.Attribute("Property");
            if (pname == null) throw new XamlParseException("Setter without Property", e);
            int dot = pname.IndexOf('.');
            Type target = dot > 0 ? ParseType(pname.Substring(0, dot), e) : styleTargets.Count > 0 ? styleTargets.Peek() : null;
            string prop = pname.Substring(dot + 1);
            BindableProperty bp = target == null ? null : FindBindable(target, prop);
            if (bp == null) throw new XamlParseException("Setter: no bindable property " + prop + " on " + (target == null ? "(no TargetType)" : target.FullName), e);
            object value;
            XAttribute va = e.Attribute("Value");
            XElement ve = e.Elements().FirstOrDefault(c => c.Name.LocalName == "Setter.Value");
            if (va != null) value = IsMarkup(va.Value) ? ProvideMarkup(va.Value, e) : Unescape(va.Value);
            else if (ve != null) value = ve.HasElements ? Create(ve.Elements().Single()) : ve.Value.Trim();
            else throw new XamlParseException("Setter " + pname + " without Value", e);
            return new Setter { Property = bp, Value = value is BindingBase ? value : ConvertTo(value, bp.ReturnType, e) };
        }

        void RegisterName(string name, object obj)
        {
            var scope = root as Element;
            if (scope != null) scope.NameScope[name] = obj;
            var el = obj as Element;
            if (el != null) el.StyleId = name;
        }

        // ---- attributes and values ----

        void SetAttribute(object obj, XAttribute a, XElement e)
        {
            string name = a.Name.LocalName;
            Type owner = null;
            int dot = name.IndexOf('.');
            if (dot > 0)
            {
                string ns = a.Name.Namespace == XNamespace.None ? e.GetDefaultNamespace().NamespaceName : a.Name.NamespaceName;
                owner = ResolveType(XName.Get(name.Substring(0, dot), ns), null, e);
                name = name.Substring(dot + 1);
            }
            Assign(obj, owner, name, IsMarkup(a.Value) ? ProvideMarkup(a.Value, e) : Unescape(a.Value), e);
        }

        void Assign(object obj, Type owner, string name, object value, XElement ctx)
        {
            Type t = owner ?? obj.GetType();
            BindableProperty bp = FindBindable(t, name);
            var bo = obj as BindableObject;
            if (value is BindingBase)
            {
                if (bp != null && bo != null) bo.SetBinding(bp, (BindingBase)value);
                return;     // a binding to a property that does not bind is ignored
            }
            if (bp != null && bo != null) { bo.SetValue(bp, ConvertTo(value, bp.ReturnType, ctx)); return; }
            if (owner != null)
            {
                MethodInfo set = owner.GetMethod("Set" + name, BindingFlags.Public | BindingFlags.Static);
                if (set == null || set.GetParameters().Length != 2) throw new XamlParseException("No attached property " + owner.Name + "." + name, ctx);
                set.Invoke(null, new[] { obj, ConvertTo(value, set.GetParameters()[1].ParameterType, ctx) });
                return;
            }
            PropertyInfo pi = FindProperty(t, name);
            if (pi != null && pi.CanWrite) { pi.SetValue(obj, ConvertTo(value, pi.PropertyType, ctx)); return; }
            EventInfo ev = Walk(t, x => x.GetEvent(name, PublicInstance));
            if (ev != null && value is string && root != null)
            {
                MethodInfo m = Walk(root.GetType(), x => x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(mi => mi.Name == (string)value));
                if (m == null) throw new XamlParseException("No method " + value + " on " + root.GetType().FullName + " for event " + name, ctx);
                ev.AddEventHandler(obj, Delegate.CreateDelegate(ev.EventHandlerType, root, m));
                return;
            }
            throw new XamlParseException("No property, bindable property or event " + name + " on " + t.FullName, ctx);
        }

        static bool IsMarkup(string v) { return v.StartsWith("{") && !v.StartsWith("{}"); }
        static string Unescape(string v) { return v.StartsWith("{}") ? v.Substring(2) : v; }

        // {Name positional, Key=Value, ...}
        object ProvideMarkup(string text, XElement ctx)
        {
            text = text.Trim();
            if (!text.EndsWith("}")) throw new XamlParseException("Unclosed markup extension " + text, ctx);
            string inner = text.Substring(1, text.Length - 2).Trim();
            int sp = 0;
            while (sp < inner.Length && !char.IsWhiteSpace(inner[sp]) && inner[sp] != ',') sp++;
            string ename = inner.Substring(0, sp);
            string positional = null;
            var named = new List<KeyValuePair<string, string>>();
            foreach (string part in SplitArgs(inner.Substring(sp)))
            {
                int eq = TopLevelIndex(part, '=');
                string key = eq > 0 ? part.Substring(0, eq).Trim() : null;
                if (key != null && key.All(ch => char.IsLetterOrDigit(ch) || ch == '_' || ch == '.'))
                    named.Add(new KeyValuePair<string, string>(key, Unquote(part.Substring(eq + 1).Trim())));
                else if (positional == null) positional = Unquote(part);
                else throw new XamlParseException("Two positional arguments in " + text, ctx);
            }
            int colon = ename.IndexOf(':');
            string ns = colon < 0 ? ctx.GetDefaultNamespace().NamespaceName : NamespaceOf(ename.Substring(0, colon), ctx);
            string local = ename.Substring(colon + 1);
            Func<string, string> arg = k => positional ?? named.Where(p => p.Key == k).Select(p => p.Value).FirstOrDefault();
            // Only Null, Type and Static are handled in the x: namespace. Other x: extensions that
            // Xamarin.Forms offers, such as x:Reference, end in a XamlParseException here. For
            // example, {x:Reference Foo} finds no ReferenceExtension type in the x: namespace and
            // no Reference type, so ResolveType throws.
            if (ns == XNs)
            {
                if (local == "Null") return null;
                if (local == "Type") return ParseType(arg("TypeName"), ctx);
                if (local == "Static")
                {
                    string member = arg("Member");
                    int d = member.LastIndexOf('.');
                    Type st = ParseType(member.Substring(0, d), ctx);
                    object v;
                    if (!TryStatic(st, member.Substring(d + 1), out v)) throw new XamlParseException("No static member " + member, ctx);
                    return v;
                }
            }
            // DynamicResource is resolved once, in the same way as StaticResource, so the property
            // keeps the value found at load time. Xamarin.Forms instead links the property to the
            // key, so later changes to that resource reach the property.
            if (ns == FormsNs && (local == "StaticResource" || local == "DynamicResource")) return FindResource(arg("Key"), ctx);
            Type t = TryResolve(ns, local + "Extension", null, ctx) ?? ResolveType(XName.Get(local, ns), null, ctx);
            object ext = Activator.CreateInstance(t);
            if (positional != null)
            {
                string cp = ContentPropertyOf(t) ?? (ext is Binding ? "Path" : null);
                if (cp == null) throw new XamlParseException(t.Name + " takes no positional argument", ctx);
                Assign(ext, null, cp, IsMarkup(positional) ? ProvideMarkup(positional, ctx) : positional, ctx);
            }
            foreach (var p in named)
                Assign(ext, null, p.Key, IsMarkup(p.Value) ? ProvideMarkup(p.Value, ctx) : p.Value, ctx);
            if (ext is BindingBase) return ext;
            var me = ext as IMarkupExtension;
            return me != null ? me.ProvideValue(new NullServiceProvider()) : ext;
        }

        static IEnumerable<string> SplitArgs(string s)
        {
            int depth = 0, start = 0;
            bool quoted = false;
            for (int i = 0; i <= s.Length; i++)
            {
                char c = i < s.Length ? s[i] : ',';
                if (c == '\'') quoted = !quoted;
                else if (!quoted && c == '{') depth++;
                else if (!quoted && c == '}') depth--;
                else if (!quoted && depth == 0 && c == ',')
                {
                    string part = s.Substring(start, i - start).Trim();
                    if (part.Length > 0) yield return part;
                    start = i + 1;
                }
            }
        }

        static int TopLevelIndex(string s, char ch)
        {
            int depth = 0;
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '{') depth++;
                else if (s[i] == '}') depth--;
                else if (depth == 0 && s[i] == ch) return i;
            }
            return -1;
        }

        static string Unquote(string s) { return s.Length >= 2 && s[0] == '\'' && s[s.Length - 1] == '\'' ? s.Substring(1, s.Length - 2) : s; }

        object FindResource(string key, XElement ctx)
        {
            object v;
            for (int i = scopes.Count - 1; i >= 0; i--)
            {
                ResourceDictionary rd = ResourcesOf(scopes[i]);
                if (rd != null && rd.TryGetValue(key, out v)) return v;
            }
            Application app = Application.Current;
            if (app != null && app.Resources != null && app.Resources.TryGetValue(key, out v)) return v;
            throw new XamlParseException("StaticResource not found for key " + key, ctx);
        }

        static ResourceDictionary ResourcesOf(object o)
        {
            if (o is ResourceDictionary) return (ResourceDictionary)o;
            if (o is VisualElement) return ((VisualElement)o).Resources;
            if (o is Application) return ((Application)o).Resources;
            return null;
        }

        // ---- conversion ----

        object ConvertTo(object value, Type t, XElement ctx)
        {
            if (value == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            t = Nullable.GetUnderlyingType(t) ?? t;
            if (t.IsInstanceOfType(value)) return value;
            Type vt = value.GetType();
            // OnIdiom always yields its Phone value here, whatever the device. Xamarin.Forms picks
            // the value for the current Device.Idiom.
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(OnIdiom<>)) return ConvertTo(vt.GetProperty("Phone").GetValue(value), t, ctx);
            // OnPlatform always yields its Default value here. Xamarin.Forms picks the value
            // listed for the running platform and uses Default only when no entry matches.
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(OnPlatform<>)) return ConvertTo(vt.GetProperty("Default").GetValue(value), t, ctx);
            if (value is string) return FromString((string)value, t, ctx);
            object converted = BindingExpression.ConvertTo(value, t);
            if (t.IsInstanceOfType(converted)) return converted;
            throw new XamlParseException("Cannot convert " + vt.FullName + " to " + t.FullName, ctx);
        }

        /// <summary>
        /// Strings are converted through this fixed set of types, then through a public static
        /// member named by the string, then through an implicit operator from string. No
        /// TypeConverter attribute on the type or property is consulted, whereas Xamarin.Forms
        /// converts attribute text through those converters.
        /// </summary>
        object FromString(string s, Type t, XElement ctx)
        {
            if (t == typeof(string) || t == typeof(object)) return s;
            t = Nullable.GetUnderlyingType(t) ?? t;
            s = s.Trim();
            try
            {
                if (t.IsEnum) return Enum.Parse(t, s);
                if (t == typeof(bool)) return bool.Parse(s);
                NamedSize named;
                if (t == typeof(double) && s.Length > 0 && char.IsLetter(s[0]) && Enum.TryParse(s, out named)) return Device.GetNamedSize(named, typeof(Label));
                if (t.IsPrimitive || t == typeof(decimal)) return Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
                if (t == typeof(Color) && s.StartsWith("#")) return Color.FromHex(s);
                if (t == typeof(Thickness))
                {
                    double[] d = Numbers(s);
                    if (d.Length == 1) return new Thickness(d[0]);
                    if (d.Length == 2) return new Thickness(d[0], d[1]);
                    if (d.Length == 4) return new Thickness(d[0], d[1], d[2], d[3]);
                }
                if (t == typeof(Rectangle))
                {
                    double[] d = Numbers(s);
                    if (d.Length == 4) return new Rectangle(d[0], d[1], d[2], d[3]);
                }
                if (t == typeof(GridLength))
                {
                    if (s == "Auto") return GridLength.Auto;
                    if (s == "*") return GridLength.Star;
                    if (s.EndsWith("*")) return new GridLength(Numbers(s.TrimEnd('*'))[0], GridUnitType.Star);
                    return new GridLength(Numbers(s)[0]);
                }
                if (t == typeof(ImageSource)) return ImageSource.FromFile(s);
                if (t == typeof(Uri)) return new Uri(s, UriKind.RelativeOrAbsolute);
                if (t == typeof(Type)) return ParseType(s, ctx);
            }
            catch (Exception ex) when (!(ex is XamlParseException))
            {
                throw new XamlParseException("Cannot convert \"" + s + "\" to " + t.FullName + ": " + ex.Message, ctx, ex);
            }
            object v;
            if (TryStatic(t, s, out v) && t.IsInstanceOfType(v)) return v;   // Color, LayoutOptions, Keyboard, Easing ... by name
            MethodInfo op = t.GetMethod("op_Implicit", new[] { typeof(string) });
            if (op != null && op.ReturnType == t) return op.Invoke(null, new object[] { s });
            throw new XamlParseException("Cannot convert \"" + s + "\" to " + t.FullName, ctx);
        }

        static double[] Numbers(string s)
        {
            return s.Split(',').Select(p => p.Trim() == "AutoSize" ? AbsoluteLayout.AutoSize : double.Parse(p, NumberStyles.Float, CultureInfo.InvariantCulture)).ToArray();
        }

        static bool TryStatic(Type t, string name, out object value)
        {
            FieldInfo f = t.GetField(name, BindingFlags.Public | BindingFlags.Static);
            PropertyInfo p = f == null ? t.GetProperty(name, BindingFlags.Public | BindingFlags.Static) : null;
            value = f != null ? f.GetValue(null) : p != null ? p.GetValue(null) : null;
            return f != null || p != null;
        }

        // ---- reflection helpers ----

        static T Walk<T>(Type t, Func<Type, T> f) where T : class
        {
            for (; t != null; t = t.BaseType)
            {
                T r = f(t);
                if (r != null) return r;
            }
            return null;
        }

        static BindableProperty FindBindable(Type t, string name)
        {
            FieldInfo f = Walk(t, x => x.GetField(name + "Property", PublicStatic));
            return f != null ? f.GetValue(null) as BindableProperty : null;
        }

        static PropertyInfo FindProperty(Type t, string name)
        {
            return Walk(t, x => x.GetProperty(name, PublicInstance));
        }

        static string ContentPropertyOf(Type t)
        {
            var a = t.GetCustomAttribute<ContentPropertyAttribute>(true);
            return a != null ? a.Name : null;
        }

        static void Guard(XObject at, Action act)
        {
            try { act(); }
            catch (XamlParseException) { throw; }
            catch (Exception ex)
            {
                Exception inner = ex is TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex;
                string where = at is XAttribute ? "attribute " + ((XAttribute)at).Name.LocalName + "=\"" + ((XAttribute)at).Value + "\"" : "element <" + ((XElement)at).Name.LocalName + ">";
                throw new XamlParseException("Cannot apply " + where + ": " + inner.GetType().Name + ": " + inner.Message, at, inner);
            }
        }

        // ---- types ----

        static string NamespaceOf(string prefix, XElement ctx)
        {
            XNamespace ns = ctx.GetNamespaceOfPrefix(prefix);
            if (ns == null) throw new XamlParseException("Undeclared xmlns prefix " + prefix, ctx);
            return ns.NamespaceName;
        }

        // "Label", "views:RoundedEdgeButton", "x:Double"
        Type ParseType(string s, XElement ctx)
        {
            s = s.Trim();
            int c = s.IndexOf(':');
            string ns = c < 0 ? ctx.GetDefaultNamespace().NamespaceName : NamespaceOf(s.Substring(0, c), ctx);
            return ResolveType(XName.Get(s.Substring(c + 1), ns), null, ctx);
        }

        Type ResolveType(XName n, string typeArgs, XElement ctx)
        {
            Type t = TryResolve(n.NamespaceName, n.LocalName, typeArgs, ctx);
            if (t == null) throw new XamlParseException("Type " + n.LocalName + " not found in xmlns " + n.NamespaceName, ctx);
            return t;
        }

        Type TryResolve(string ns, string local, string typeArgs, XElement ctx)
        {
            Type[] args = typeArgs == null ? null : typeArgs.Split(',').Select(a => ParseType(a, ctx)).ToArray();
            string suffix = args == null ? "" : "`" + args.Length;
            Type t = null;
            if (ns == XNs)
            {
                // Only these seven x: type names resolve here. Other XAML 2009 primitives that
                // Xamarin.Forms accepts, such as x:Char, x:Decimal or x:TimeSpan, give no type.
                // ResolveType then reports them as not found.
                switch (local)
                {
                    case "Double": t = typeof(double); break;
                    case "Boolean": t = typeof(bool); break;
                    case "String": t = typeof(string); break;
                    case "Int32": t = typeof(int); break;
                    case "Int64": t = typeof(long); break;
                    case "Single": t = typeof(float); break;
                    case "Object": t = typeof(object); break;
                }
            }
            else if (ns == FormsNs) t = typeof(Element).Assembly.GetType("Xamarin.Forms." + local + suffix);
            else
            {
                string clr = null, asm = null;
                foreach (string part in ns.Split(';'))
                {
                    string p = part.Trim();
                    if (p.StartsWith("clr-namespace:")) clr = p.Substring(14).Trim();
                    else if (p.StartsWith("assembly=")) asm = p.Substring(9).Trim();
                }
                if (clr == null) throw new XamlParseException("Unknown xmlns " + ns, ctx);
                t = FindType(clr + "." + local + suffix, asm);
            }
            return t != null && args != null ? t.MakeGenericType(args) : t;
        }

        static Type FindType(string fullName, string asmName)
        {
            lock (types)
            {
                Type t;
                if (types.TryGetValue(fullName, out t)) return t;
                t = Search(fullName);
                if (t == null && asmName != null) { try { Assembly.Load(new AssemblyName(asmName)); } catch (Exception) { } t = Search(fullName); }
                if (t == null)
                {
                    List<Assembly> hs;
                    lock (hints) hs = hints.ToList();
                    foreach (Assembly h in hs)
                        foreach (AssemblyName r in h.GetReferencedAssemblies())
                            try { Assembly.Load(r); } catch (Exception) { }
                    t = Search(fullName);
                }
                if (t != null) types[fullName] = t;
                return t;
            }
        }

        static Type Search(string fullName)
        {
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t = a.GetType(fullName);
                if (t != null) return t;
            }
            return null;
        }
    }
}

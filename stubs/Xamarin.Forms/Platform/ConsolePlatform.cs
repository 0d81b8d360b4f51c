// Stand-in for the platform renderer (Xamarin.Forms.Platform.Android/iOS): runs the app on the UI thread and shows its screen as text
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

namespace Xamarin.Forms.Platform
{
	public sealed class ConsolePlatform
	{
		/// <summary>
		/// A fixed size, unlike a device, where the platform renderer lays the page out to the real
		/// screen size.
		/// </summary>
		static readonly Rectangle PhoneBounds = new Rectangle(0, 0, 375, 667);
		static readonly TimeSpan Quiet = TimeSpan.FromMilliseconds(150);
		static readonly TimeSpan IdleCap = TimeSpan.FromSeconds(3);

		// Custom renderers registered by the head (type -> behaviour), looked up along the base types.
		static readonly Dictionary<Type, Func<Element, IEnumerable<Element>>> childrenOf = new Dictionary<Type, Func<Element, IEnumerable<Element>>>();
		static readonly Dictionary<Type, Action<Element>> taps = new Dictionary<Type, Action<Element>>();
		static readonly Dictionary<Type, string> tapKinds = new Dictionary<Type, string>();
		static readonly Dictionary<Type, Func<Element, string>> shows = new Dictionary<Type, Func<Element, string>>();

		readonly Dictionary<string, Action<string>> commands = new Dictionary<string, Action<string>>(StringComparer.OrdinalIgnoreCase);
		readonly List<string> requests = new List<string>();
		readonly object printGate = new object();
		UiDispatcher dispatcher;
		Application app;
		List<Page> shownPages = new List<Page>();
		List<Element> numbered = new List<Element>();
		List<string> numberedLabels = new List<string>();
		bool reconciling, stopped;
		string lastBody;

		public ConsolePlatform(string dataFolder)
		{
			Application.DataFolder = dataFolder;
			Current = this;
		}

		public static ConsolePlatform Current { get; private set; }

		public static void RegisterChildren<T>(Func<T, IEnumerable<Element>> children) where T : Element { childrenOf[typeof(T)] = e => children((T)e); }

		// A type the user taps as a whole (numbered, shown as "[N] KIND: its inner label text or x:Name").
		public static void RegisterTap<T>(Action<T> tap, string kind = "button") where T : Element { taps[typeof(T)] = e => tap((T)e); tapKinds[typeof(T)] = kind; }

		// A type shown by its own line (null: nothing), e.g. a barcode image.
		public static void RegisterShow<T>(Func<T, string> show) where T : Element { shows[typeof(T)] = e => show((T)e); }

		static TV Find<TV>(Dictionary<Type, TV> map, Element e) where TV : class
		{
			for (var t = e.GetType(); t != null; t = t.BaseType)
			{
				TV v;
				if (map.TryGetValue(t, out v)) return v;
			}
			return null;
		}

		static string KindOf(Element e) { return Find(tapKinds, e) ?? "button"; }

		public void AddCommand(string name, Action<string> handler) { commands[name] = handler; }

		// --- the UI thread ---

		public void Start(Func<Application> createApp)
		{
			Page.ForgetAlerts(); // alerts of an app run before in this process
			dispatcher = new UiDispatcher();
			dispatcher.WorkItemCompleted += Reconcile;
			DeviceRequests.Reported += OnRequest;
			dispatcher.Invoke(() =>
			{
				app = createApp();
				Application.Current = app;
				app.SendStart();
			});
		}

		void OnRequest(string line) { lock (requests) requests.Add(line); }

		// Runs 'func' on the UI thread (directly when already there).
		T OnUi<T>(Func<T> func)
		{
			if (dispatcher == null || !dispatcher.IsRunning) throw new InvalidOperationException("the app is not running");
			if (dispatcher.IsUiThread) return func();
			T result = default(T);
			Exception error = null;
			using (var done = new ManualResetEventSlim())
			{
				dispatcher.Post(_ => { try { result = func(); } catch (Exception e) { error = e; } finally { done.Set(); } }, null);
				if (!done.Wait(TimeSpan.FromSeconds(30))) throw new TimeoutException("the UI thread does not answer");
			}
			if (error != null) throw error;
			return result;
		}

		bool WaitIdle() { return dispatcher != null && dispatcher.IsRunning && dispatcher.WaitIdle(Quiet, IdleCap); }

		Page TopPage
		{
			get
			{
				if (app == null) return null;
				var modals = app.ModalStack;
				return modals.Count > 0 ? modals[modals.Count - 1] : app.MainPage;
			}
		}

		// The visible children of 'e' (registered renderers first).
		static IEnumerable<Element> ChildrenOf(Element e)
		{
			var custom = Find(childrenOf, e);
			return (custom != null ? custom(e) : e.LogicalChildrenInternal).Where(c => c != null);
		}

		static bool Hidden(Element e)
		{
			var v = e as VisualElement;
			return v != null && !v.IsVisible;
		}

		static IEnumerable<Element> Walk(Element e)
		{
			if (e == null || Hidden(e)) yield break;
			yield return e;
			foreach (var c in ChildrenOf(e))
				foreach (var d in Walk(c)) yield return d;
		}

		public IEnumerable<Element> VisibleElements() { return OnUi(() => Walk(TopPage).ToList()); }

		// After each work item: lays out the top page and sends Appearing/Disappearing to the pages that became visible/hidden.
		void Reconcile()
		{
			if (reconciling || app == null) return;
			reconciling = true;
			try
			{
				for (int round = 0; round < 5; round++)
				{
					var top = TopPage;
					if (top != null && top.Bounds != PhoneBounds) top.Layout(PhoneBounds);
					var now = Walk(top).OfType<Page>().ToList();
					var gone = shownPages.Where(p => !now.Contains(p)).ToList();
					var fresh = now.Where(p => !p.HasAppeared).ToList();
					shownPages = now;
					if (gone.Count == 0 && fresh.Count == 0) break;
					foreach (var p in Enumerable.Reverse(gone)) p.SendDisappearing();
					foreach (var p in fresh) p.SendAppearing();
				}
			}
			finally { reconciling = false; }
		}

		// --- the screen ---

		sealed class Frame // one rendering
		{
			public readonly StringBuilder Text = new StringBuilder();
			public readonly List<Element> Numbered = new List<Element>();
			public readonly List<string> Labels = new List<string>();
			public string Title;
		}

		static string OneLine(string s) { return s == null ? null : s.Replace("\r", "").Replace('\n', ' ').Trim(); }

		static string ImageName(Image image)
		{
			var src = image == null ? null : image.Source;
			return src == null ? null : OneLine(src.ToString());
		}

		static string FirstText(Element e)
		{
			foreach (var d in Walk(e))
			{
				var l = d as Label;
				if (l != null && !string.IsNullOrWhiteSpace(l.Text)) return OneLine(l.Text);
			}
			return null;
		}

		// What a tappable element is called on the screen: its first label, its x:Name or its image.
		static string TapText(Element e)
		{
			var s = FirstText(e);
			if (s == null && !string.IsNullOrEmpty(e.StyleId)) s = e.StyleId;
			if (s == null) s = Walk(e).OfType<Image>().Select(ImageName).FirstOrDefault(n => n != null);
			return s ?? e.GetType().Name;
		}

		static bool HasTap(Element e)
		{
			var v = e as View;
			return v != null && v.GestureRecognizers.OfType<TapGestureRecognizer>().Any();
		}

		void Number(Frame s, Element e, string indent, string line)
		{
			s.Numbered.Add(e);
			s.Labels.Add(line.Substring(line.IndexOf(':') + 1).Trim());
			s.Text.Append(indent).Append('[').Append(s.Numbered.Count).Append("] ").AppendLine(line);
		}

		// One line per shown element; 'actionsOnly' inside list cells (their labels are on the cell line).
		void Show(Frame s, Element e, string indent, bool actionsOnly)
		{
			if (e == null || Hidden(e)) return;
			var page = e as Page;
			if (page != null && !string.IsNullOrWhiteSpace(page.Title)) s.Title = OneLine(page.Title);

			var show = Find(shows, e);
			if (show != null)
			{
				var line = show(e);
				if (line != null) s.Text.Append(indent).AppendLine(line);
				return;
			}
			if (Find(taps, e) != null) { Number(s, e, indent, KindOf(e) + ": " + TapText(e)); return; }
			var button = e as Button;
			if (button != null) { Number(s, e, indent, "button: " + OneLine(button.Text)); return; }
			var entry = e as Entry;
			if (entry != null)
			{
				var value = string.IsNullOrEmpty(entry.Text) ? "(" + entry.Placeholder + ")" : entry.IsPassword ? "****" : entry.Text;
				Number(s, e, indent, "entry" + (string.IsNullOrEmpty(entry.StyleId) ? "" : " " + entry.StyleId) + ": " + value);
				return;
			}
			var picker = e as Picker;
			if (picker != null)
			{
				var selected = picker.SelectedIndex >= 0 && picker.SelectedIndex < picker.Items.Count ? picker.Items[picker.SelectedIndex] : "(" + picker.Title + ")";
				Number(s, e, indent, "picker" + (string.IsNullOrEmpty(picker.StyleId) ? "" : " " + picker.StyleId) + ": " + selected + "  {" + string.Join(" | ", picker.Items) + "}");
				return;
			}
			if (HasTap(e)) { Number(s, e, indent, "tap: " + TapText(e)); return; }
			var list = e as ListView;
			if (list != null)
			{
				if (list.IsRefreshing) s.Text.Append(indent).AppendLine("(refreshing)");
				foreach (var cell in list.Cells)
				{
					var texts = Walk(cell).OfType<Label>().Select(l => OneLine(l.Text)).Where(t => !string.IsNullOrEmpty(t)).ToList();
					if (texts.Count == 0) texts = Walk(cell).OfType<Image>().Select(ImageName).Where(n => n != null).Take(1).ToList();
					if (texts.Count > 0) Number(s, cell, indent, "cell: " + string.Join(" | ", texts));
					foreach (var c in ChildrenOf(cell)) Show(s, c, indent + "  ", true);
				}
				return;
			}
			if (!actionsOnly)
			{
				var label = e as Label;
				if (label != null) { if (!string.IsNullOrWhiteSpace(label.Text)) s.Text.Append(indent).AppendLine(OneLine(label.Text)); return; }
				var image = e as Image;
				if (image != null) { var n = ImageName(image); if (n != null) s.Text.Append(indent).AppendLine("image: " + n); return; }
				var spinner = e as ActivityIndicator;
				if (spinner != null) { if (spinner.IsRunning) s.Text.Append(indent).AppendLine("(loading...)"); return; }
			}
			foreach (var c in ChildrenOf(e)) Show(s, c, indent, actionsOnly);
		}

		// The screen without the device requests; remembers the numbering for Resolve.
		string RenderBody()
		{
			var s = new Frame();
			var top = TopPage;
			Show(s, top, "", false);
			var alert = Page.PendingAlerts.FirstOrDefault();
			if (alert != null)
			{
				s.Text.Append("! ALERT ").Append(alert.Title).Append(": ").Append(OneLine(alert.Message)).Append(' ');
				if (alert.Accept != null) s.Text.Append(" [answer ").Append(alert.Accept).Append(']');
				if (alert.Cancel != null) s.Text.Append(" [answer ").Append(alert.Cancel).Append(']');
				s.Text.AppendLine();
			}
			numbered = s.Numbered;
			numberedLabels = s.Labels;
			var title = s.Title ?? (top == null ? "(no page)" : top.GetType().Name);
			return "== " + title + " ==" + Environment.NewLine + s.Text;
		}

		string RequestLines()
		{
			lock (requests) return string.Concat(requests.Select(r => r + Environment.NewLine));
		}

		// Renders on the UI thread after waiting until the app is idle.
		public string Screen
		{
			get
			{
				WaitIdle();
				return OnUi(RenderBody) + RequestLines();
			}
		}

		public bool WaitFor(string text, int timeoutMs = 10000)
		{
			var end = DateTime.UtcNow.AddMilliseconds(timeoutMs);
			while (true)
			{
				if ((OnUi(RenderBody) + RequestLines()).IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0) return true;
				if (DateTime.UtcNow > end) return false;
				Thread.Sleep(50);
			}
		}

		// --- commands ---

		// The element a command names: N as numbered on the screen, else its shown text or x:Name (exact first, then contains).
		public Element Resolve(string numberOrText)
		{
			return OnUi(() =>
			{
				RenderBody();
				var key = (numberOrText ?? "").Trim();
				int n;
				if (int.TryParse(key, out n)) return n >= 1 && n <= numbered.Count ? numbered[n - 1] : null;
				if (key.Length == 0) return null;
				for (int pass = 0; pass < 2; pass++)
					for (int i = 0; i < numbered.Count; i++)
					{
						var names = new[] { numberedLabels[i], numbered[i].StyleId };
						if (names.Any(t => t != null && (pass == 0 ? string.Equals(t, key, StringComparison.OrdinalIgnoreCase) : t.IndexOf(key, StringComparison.OrdinalIgnoreCase) >= 0)))
							return numbered[i];
					}
				return null;
			});
		}

		static void Split(string rest, out string first, out string tail)
		{
			rest = (rest ?? "").Trim();
			int sp = rest.IndexOf(' ');
			first = sp < 0 ? rest : rest.Substring(0, sp);
			tail = sp < 0 ? "" : rest.Substring(sp + 1).Trim();
		}

		void Tap(string what)
		{
			var e = Resolve(what);
			if (e == null) throw new ArgumentException("nothing to tap: " + what);
			var tap = Find(taps, e);
			if (tap != null) { tap(e); return; }
			var button = e as Button;
			if (button != null) { button.SendClicked(); return; }
			var cell = e as Cell;
			if (cell != null)
			{
				var list = cell.Parent as ListView;
				if (list != null) list.NotifyItemTapped(cell.BindingContext);
				return;
			}
			var view = e as View;
			if (view != null && HasTap(view))
			{
				foreach (var g in view.GestureRecognizers.OfType<TapGestureRecognizer>().ToList()) g.SendTapped(view);
				return;
			}
			throw new ArgumentException("cannot tap " + what);
		}

		void Type(string rest)
		{
			string what, text;
			Split(rest, out what, out text);
			var e = Resolve(what);
			var entry = e as Entry;
			if (entry != null) { entry.Text = text; return; }
			var picker = e as Picker;
			if (picker != null)
			{
				int i = picker.Items.ToList().FindIndex(t => string.Equals(t, text, StringComparison.OrdinalIgnoreCase));
				if (i < 0) i = picker.Items.ToList().FindIndex(t => t != null && t.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0);
				if (i < 0) throw new ArgumentException("no such item: " + text);
				picker.SelectedIndex = i;
				return;
			}
			throw new ArgumentException("no entry or picker: " + what);
		}

		void Answer(string text)
		{
			var alert = Page.PendingAlerts.FirstOrDefault();
			if (alert == null) throw new ArgumentException("no alert");
			text = text.Trim();
			if (alert.Accept != null && string.Equals(alert.Accept, text, StringComparison.OrdinalIgnoreCase)) alert.Answer(true);
			else if (alert.Cancel != null && string.Equals(alert.Cancel, text, StringComparison.OrdinalIgnoreCase)) alert.Answer(false);
			else throw new ArgumentException("the alert has no button " + text);
		}

		// Runs one command line on the UI thread, waits until the app is idle and answers the screen (an error line first, if any).
		public string Execute(string commandLine)
		{
			string body;
			var error = ExecuteCore(commandLine, out body);
			return (error == null ? "" : error + Environment.NewLine) + body + RequestLines();
		}

		// 'progress' gets the screen while the app stays busy (e.g. an upload status shown for a second).
		string ExecuteCore(string commandLine, out string body, Action<string> progress = null)
		{
			body = "";
			if (stopped || dispatcher == null) return "? the app is not running";
			string name, rest;
			Split(commandLine, out name, out rest);
			lock (requests) requests.Clear();
			if (name.Equals("quit", StringComparison.OrdinalIgnoreCase)) { Stop(); return null; }
			string error = OnUi(() =>
			{
				try
				{
					Action<string> handler;
					var verb = name.ToLowerInvariant();
					if (verb != "answer" && verb != "show" && Page.PendingAlerts.Count > 0) return "? answer the alert first";
					switch (verb)
					{
						case "": case "show": break;
						case "tap": Tap(rest); break;
						case "type": Type(rest); break;
						case "answer": Answer(rest); break;
						default:
							if (!commands.TryGetValue(name, out handler)) return "? unknown command: " + name + " (tap, type, answer, show, quit, " + string.Join(", ", commands.Keys) + ")";
							handler(rest);
							break;
					}
					return null;
				}
				catch (Exception e) { return "? " + e.Message; }
			});
			if (progress == null) WaitIdle();
			else for (var end = DateTime.UtcNow + IdleCap; !dispatcher.WaitIdle(Quiet, TimeSpan.FromMilliseconds(300)) && DateTime.UtcNow < end; )
				progress(OnUi(RenderBody));
			body = OnUi(RenderBody);
			return error;
		}

		// Sends the app to sleep (OnSleep, properties saved) and stops the UI thread.
		public void Stop()
		{
			if (stopped || dispatcher == null) return;
			try { OnUi(() => { if (app != null) app.SendSleep(); return true; }); }
			catch (Exception e) { Console.Error.WriteLine("OnSleep failed: " + e.Message); }
			stopped = true;
			DeviceRequests.Reported -= OnRequest;
			dispatcher.WorkItemCompleted -= Reconcile;
			dispatcher.Dispose();
		}

		// --- the console ---

		public void Run(TextReader input, TextWriter output)
		{
			bool echo = input == Console.In && Console.IsInputRedirected;
			Action<string> print = text => { output.WriteLine(text); output.Flush(); };
			WaitIdle();
			lock (printGate) PrintScreen(print);
			var watcher = new Thread(() =>
			{
				while (!stopped)
				{
					dispatcher.WaitIdle(Quiet, TimeSpan.FromSeconds(1));
					lock (printGate)
					{
						if (stopped) break;
						try { PrintScreen(print, true); } catch (Exception) { }
					}
					Thread.Sleep(100);
				}
			}) { IsBackground = true, Name = "screen watcher" };
			watcher.Start();
			string line;
			while (!stopped && (line = input.ReadLine()) != null)
			{
				if (line.Trim().Length == 0) continue;
				lock (printGate)
				{
					if (echo) print("> " + line.Trim());
					string body, shown = null;
					var error = ExecuteCore(line, out body, b => { if (b != lastBody) { lastBody = shown = b; print(b); } });
					if (error != null) print(error);
					if (stopped) break;
					lastBody = body;
					if (body != shown || error != null || RequestLines().Length > 0) print(body + RequestLines());
					lock (requests) requests.Clear();
				}
			}
			Stop();
		}

		// Prints the screen (when 'onlyChanged': only when it differs from the last printed one or the device was asked something).
		void PrintScreen(Action<string> print, bool onlyChanged = false)
		{
			var body = OnUi(RenderBody);
			var req = RequestLines();
			if (onlyChanged && body == lastBody && req.Length == 0) return;
			lastBody = body;
			print(body + req);
			lock (requests) requests.Clear();
		}
	}
}

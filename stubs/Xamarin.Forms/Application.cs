// Stand-in for Xamarin.Forms: Application (MainPage, resources, modal stack, lifecycle, Properties kept in a JSON file)
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
	public class Application : Element
	{
		static string dataFolder;
		Page mainPage;
		ResourceDictionary resources;
		Dictionary<string, object> properties;
		readonly List<Page> modalStack = new List<Page>();
		readonly object propertiesLock = new object();

		public Application() { Current = this; }

		public static Application Current { get; set; }

		// Folder of properties.json (default: the current directory).
		public static string DataFolder
		{
			get { return dataFolder ?? Directory.GetCurrentDirectory(); }
			set { dataFolder = value; }
		}

		static string PropertiesFile { get { return Path.Combine(DataFolder, "properties.json"); } }

		public Page MainPage
		{
			get { return mainPage; }
			set
			{
				if (value == mainPage) return;
				if (mainPage != null && mainPage.Parent == this) mainPage.Parent = null;
				mainPage = value;
				if (value != null) value.Parent = this;
				OnPropertyChanged("MainPage");
			}
		}

		public ResourceDictionary Resources
		{
			get { return resources ?? (resources = new ResourceDictionary()); }
			set { resources = value; }
		}

		internal override IEnumerable<Element> LogicalChildrenInternal { get { return mainPage == null ? new Element[0] : new Element[] { mainPage }; } }

		// Modal pages of the whole app, bottom first.
		public IReadOnlyList<Page> ModalStack { get { lock (modalStack) return modalStack.ToList(); } }

		internal void PushModal(Page page)
		{
			if (page == null) throw new ArgumentNullException("page");
			lock (modalStack) modalStack.Add(page);
			page.Parent = this;
		}

		internal Page PopModal()
		{
			Page page;
			lock (modalStack)
			{
				if (modalStack.Count == 0) return null;
				page = modalStack[modalStack.Count - 1];
				modalStack.RemoveAt(modalStack.Count - 1);
			}
			page.SendDisappearing();
			if (page.Parent == this) page.Parent = null;
			return page;
		}

		public IDictionary<string, object> Properties
		{
			get
			{
				// Read once from properties.json in DataFolder, not from the platform's storage as
				// in Xamarin.Forms. An unreadable file gives an empty dictionary.
				lock (propertiesLock) return properties ?? (properties = LoadProperties());
			}
		}

		static Dictionary<string, object> LoadProperties()
		{
			var result = new Dictionary<string, object>();
			try
			{
				if (!File.Exists(PropertiesFile)) return result;
				using (var doc = JsonDocument.Parse(File.ReadAllText(PropertiesFile)))
					foreach (var p in doc.RootElement.EnumerateObject())
						result[p.Name] = FromJson(p.Value);
			}
			catch (Exception e) { Console.Error.WriteLine("properties.json unreadable: " + e.Message); }
			return result;
		}

		static object FromJson(JsonElement v)
		{
			switch (v.ValueKind)
			{
				case JsonValueKind.String: return v.GetString();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				case JsonValueKind.Number:
					int i; long l;
					if (v.TryGetInt32(out i)) return i;
					if (v.TryGetInt64(out l)) return l;
					return v.GetDouble();
				case JsonValueKind.Null: return null;
				default: return v.GetRawText();
			}
		}

		/// <summary>
		/// Writes synchronously and returns a finished task, where Xamarin.Forms saves
		/// asynchronously.
		/// </summary>
		public Task SavePropertiesAsync()
		{
			Dictionary<string, object> snapshot;
			lock (propertiesLock)
			{
				if (properties == null) return Task.FromResult(true);
				snapshot = new Dictionary<string, object>(properties);
			}
			Directory.CreateDirectory(DataFolder);
			File.WriteAllText(PropertiesFile, JsonSerializer.Serialize(snapshot, new JsonSerializerOptions { WriteIndented = true }));
			return Task.FromResult(true);
		}

		protected virtual void OnStart() { }
		protected virtual void OnSleep() { }
		protected virtual void OnResume() { }

		public void SendStart() { OnStart(); }
		public void SendSleep()
		{
			OnSleep();
			SavePropertiesAsync().Wait();
		}
	}
}

// Stand-in for Xamarin.Forms: Device, DependencyService, MessagingCenter, and the UI thread (UiDispatcher) and device requests of the console platform
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms.Platform;

namespace Xamarin.Forms
{
	public static class Device
	{
		/// <summary>
		/// Only the iOS name is defined in this stub; Xamarin.Forms also defines Android and other
		/// platform names.
		/// </summary>
		public const string iOS = "iOS";

		// This platform's own name: neither iOS nor Android.
		public static string RuntimePlatform { get { return "Console"; } }

		public static void BeginInvokeOnMainThread(Action action)
		{
			var d = UiDispatcher.Current;
			// With no running dispatcher the action runs at once on the calling thread, while
			// Xamarin.Forms hands it to the main thread.
			if (d != null && d.IsRunning) d.Post(_ => action(), null);
			else action();
		}

		/// <summary>
		/// Only reports the request as a text line to the console platform; Xamarin.Forms opens the
		/// URI with the device's handler.
		/// </summary>
		public static void OpenUri(Uri uri) { DeviceRequests.Report("open " + uri); }

		/// <summary>
		/// Fixed sizes that ignore targetElementType and the platform; Xamarin.Forms gets them from
		/// the platform.
		/// </summary>
		public static double GetNamedSize(NamedSize size, Type targetElementType)
		{
			switch (size)
			{
				case NamedSize.Micro: return 10;
				case NamedSize.Small: return 12;
				case NamedSize.Medium: return 17;
				case NamedSize.Large: return 22;
				default: return 14;
			}
		}
	}

	/// <summary>
	/// Lacks NewInstance, which Xamarin.Forms also offers.
	/// </summary>
	public enum DependencyFetchTarget { GlobalInstance }

	public static class DependencyService
	{
		static readonly object gate = new object();
		static readonly Dictionary<Type, Type> types = new Dictionary<Type, Type>();
		static readonly Dictionary<Type, object> instances = new Dictionary<Type, object>();

		/// <summary>
		/// Finds only types passed to Register; Xamarin.Forms also finds classes named by
		/// Dependency attributes in loaded assemblies.
		/// </summary>
		public static T Get<T>(DependencyFetchTarget fetchTarget = DependencyFetchTarget.GlobalInstance) where T : class
		{
			lock (gate)
			{
				object o;
				if (fetchTarget == DependencyFetchTarget.GlobalInstance && instances.TryGetValue(typeof(T), out o)) return (T)o;
				o = instances.Values.FirstOrDefault(i => i is T);
				if (o != null && fetchTarget == DependencyFetchTarget.GlobalInstance) { instances[typeof(T)] = o; return (T)o; }
				Type impl;
				if (!types.TryGetValue(typeof(T), out impl)) impl = types.Values.FirstOrDefault(t => typeof(T).IsAssignableFrom(t));
				if (impl == null) return null;
				var created = (T)Activator.CreateInstance(impl);
				if (fetchTarget == DependencyFetchTarget.GlobalInstance) instances[typeof(T)] = created;
				return created;
			}
		}

		public static void Register<T, TImpl>() where T : class where TImpl : class, T { lock (gate) { types[typeof(T)] = typeof(TImpl); instances.Remove(typeof(T)); } }
	}

	/// <summary>
	/// No Unsubscribe and no overloads without arguments, unlike Xamarin.Forms; here a subscription
	/// ends only when its subscriber is collected.
	/// </summary>
	public static class MessagingCenter
	{
		sealed class Subscription
		{
			public WeakReference Subscriber;
			public string Message;
			public Type SenderType, ArgsType;
			public Action<object, object> Callback;
		}

		static readonly List<Subscription> subscriptions = new List<Subscription>();

		static void Add(object subscriber, string message, Type senderType, Type argsType, Action<object, object> callback)
		{
			if (subscriber == null) throw new ArgumentNullException("subscriber");
			lock (subscriptions)
				subscriptions.Add(new Subscription { Subscriber = new WeakReference(subscriber), Message = message, SenderType = senderType, ArgsType = argsType, Callback = callback });
		}

		static void Deliver(string message, Type senderType, Type argsType, object sender, object args)
		{
			List<Subscription> targets;
			lock (subscriptions)
			{
				subscriptions.RemoveAll(s => !s.Subscriber.IsAlive);
				targets = subscriptions.Where(s => s.Message == message && s.SenderType == senderType && s.ArgsType == argsType).ToList();
			}
			foreach (var s in targets) s.Callback(sender, args);
		}

		public static void Send<TSender, TArgs>(TSender sender, string message, TArgs args) where TSender : class
		{
			Deliver(message, typeof(TSender), typeof(TArgs), sender, args);
		}

		public static void Subscribe<TSender, TArgs>(object subscriber, string message, Action<TSender, TArgs> callback, TSender source = null) where TSender : class
		{
			Add(subscriber, message, typeof(TSender), typeof(TArgs), (s, a) => { if (source == null || source == s) callback((TSender)s, (TArgs)a); });
		}
	}
}

namespace Xamarin.Forms.Platform
{
	// What the app asked the device to do ("open <uri>", "share ...", "video ..."); the console platform shows them.
	public static class DeviceRequests
	{
		public static event Action<string> Reported;
		public static void Report(string line)
		{
			var h = Reported;
			if (h != null) h(line);
		}
	}

	// The one UI thread: a queue of work items run in order on a dedicated thread whose SynchronizationContext this is.
	public sealed class UiDispatcher : SynchronizationContext, IDisposable
	{
		readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
		readonly Thread thread;
		int busy;
		long lastActivityTicks = DateTime.UtcNow.Ticks;

		public UiDispatcher()
		{
			thread = new Thread(Run) { IsBackground = true, Name = "UI" };
			Current = this;
			thread.Start();
		}

		// The dispatcher started last (Device.BeginInvokeOnMainThread posts to it).
		public new static UiDispatcher Current { get; private set; }

		public bool IsRunning { get { return !queue.IsAddingCompleted; } }
		public bool IsUiThread { get { return Thread.CurrentThread == thread; } }

		// Raised on the UI thread after each work item.
		public event Action WorkItemCompleted;

		void Run()
		{
			SetSynchronizationContext(this);
			foreach (var work in queue.GetConsumingEnumerable())
			{
				Interlocked.Exchange(ref busy, 1);
				try { work(); }
				catch (Exception e) { Report(e); }
				try { var h = WorkItemCompleted; if (h != null) h(); }
				catch (Exception e) { Report(e); }
				Interlocked.Exchange(ref lastActivityTicks, DateTime.UtcNow.Ticks);
				Interlocked.Exchange(ref busy, 0);
			}
		}

		void Report(Exception e)
		{
			System.Console.Error.WriteLine("Unhandled exception on the UI thread: " + e);
		}

		public override void Post(SendOrPostCallback d, object state)
		{
			Interlocked.Exchange(ref lastActivityTicks, DateTime.UtcNow.Ticks);
			try { queue.Add(() => d(state)); }
			catch (InvalidOperationException) { } // stopped
		}

		public override void Send(SendOrPostCallback d, object state)
		{
			if (IsUiThread) { d(state); return; }
			Exception error = null;
			using (var done = new ManualResetEventSlim())
			{
				Post(_ => { try { d(state); } catch (Exception e) { error = e; } finally { done.Set(); } }, null);
				done.Wait();
			}
			if (error != null) throw new AggregateException(error);
		}

		public override SynchronizationContext CreateCopy() { return this; }

		public void Invoke(Action action) { Send(_ => action(), null); }

		// The queue is empty and nothing runs.
		public bool IsIdle { get { return queue.Count == 0 && Volatile.Read(ref busy) == 0; } }

		// Waits until the dispatcher has been idle for 'quiet'; false when 'timeout' (default 30 s) passes first.
		public bool WaitIdle(TimeSpan quiet, TimeSpan? timeout = null)
		{
			var end = DateTime.UtcNow + (timeout ?? TimeSpan.FromSeconds(30));
			while (DateTime.UtcNow < end)
			{
				if (IsIdle && DateTime.UtcNow.Ticks - Interlocked.Read(ref lastActivityTicks) >= quiet.Ticks) return true;
				Thread.Sleep(5);
			}
			return false;
		}

		public void Dispose()
		{
			queue.CompleteAdding();
			if (Current == this) Current = null;
		}
	}
}

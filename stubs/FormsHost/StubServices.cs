// Stands in for the Android platform services behind Xamarin.Forms (main thread, clock, ticker, device, resources).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace FormsHost {
	// The phone's main thread: work posted from any thread waits here until Pump runs it.
	sealed class StubDispatcher : SynchronizationContext {
		readonly ConcurrentQueue<Action> _queue = new ConcurrentQueue<Action>();
		public override void Post(SendOrPostCallback d, object state) => _queue.Enqueue(() => d(state));
		public void Enqueue(Action action) => _queue.Enqueue(action);
		public bool RunOne() {
			if (!_queue.TryDequeue(out var action)) return false;
			action();
			return true;
		}
	}

	// Animations end at the next pump instead of running frame by frame.
	sealed class StubTicker : Ticker {
		public volatile bool Pending;
		protected override void EnableTimer() => Pending = true;
		protected override void DisableTimer() => Pending = false;
		public void Finish() => SendFinish();
	}

	// Device.StartTimer on a clock that moves only when told to.
	sealed class VirtualClock {
		sealed class Timer { public TimeSpan Due, Interval; public Func<bool> Callback; }
		readonly List<Timer> _timers = new List<Timer>();
		TimeSpan _now;

		public void Start(TimeSpan interval, Func<bool> callback) {
			if (interval <= TimeSpan.Zero) interval = TimeSpan.FromMilliseconds(1);
			lock (_timers) _timers.Add(new Timer { Due = _now + interval, Interval = interval, Callback = callback });
		}

		public void Advance(TimeSpan span, Action pump) {
			var end = _now + span;
			while (true) {
				Timer next;
				lock (_timers) {
					next = _timers.Where(t => t.Due <= end).OrderBy(t => t.Due).FirstOrDefault();
					if (next == null) break;
					_now = next.Due;
					_timers.Remove(next);
				}
				if (next.Callback()) {
					next.Due += next.Interval;
					lock (_timers) _timers.Add(next);
				}
				pump();
			}
			_now = end;
		}
	}

	sealed class StubPlatformServices : IPlatformServices {
		public bool IsInvokeRequired => Thread.CurrentThread.ManagedThreadId != StubPlatform.MainThreadId;
		public OSAppTheme RequestedTheme => OSAppTheme.Light;
		public string RuntimePlatform => Device.Android;
		public void BeginInvokeOnMainThread(Action action) => StubPlatform.Dispatcher.Enqueue(action);
		public Ticker CreateTicker() => StubPlatform.Ticker;
		public void StartTimer(TimeSpan interval, Func<bool> callback) => StubPlatform.Clock.Start(interval, callback);
		// Xamarin.Forms.Xaml registers the loader of XAML resource dictionaries, and may not be loaded yet.
		public Assembly[] GetAssemblies() =>
			AppDomain.CurrentDomain.GetAssemblies().Append(typeof(Xamarin.Forms.Xaml.Extensions).Assembly).Distinct().ToArray();
		public string GetHash(string input) => GetMD5Hash(input);
		public string GetMD5Hash(string input) => string.Concat(MD5.HashData(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));
		public Color GetNamedColor(string name) => Color.Default;
		public Task<Stream> GetStreamAsync(Uri uri, CancellationToken token) => new HttpClient().GetStreamAsync(uri, token);
		public IIsolatedStorageFile GetUserStoreForApplication() => new StubStore();
		public void OpenUriAction(Uri uri) => throw new NotSupportedException();
		public void QuitApplication() => throw new NotSupportedException();

		public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) {
			switch (size) {
				case NamedSize.Micro: return 10;
				case NamedSize.Medium: return 17;
				case NamedSize.Large: return 22;
				case NamedSize.Body: case NamedSize.Subtitle: return 16;
				case NamedSize.Header: return 96;
				case NamedSize.Title: return 24;
				case NamedSize.Caption: return 12;
				default: return 14;
			}
		}

		public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) {
			var text = (view as Label)?.Text ?? (view as Button)?.Text ?? (view as InputView)?.Text ?? "";
			return new SizeRequest(new Size(Math.Min(widthConstraint, text.Length * 8), 20));
		}
	}

	// The app's private files (UriImageSource keeps its image cache there), in a folder of the temp directory.
	sealed class StubStore : IIsolatedStorageFile {
		static string Full(string path) => Path.Combine(Path.GetTempPath(), "formshost-store", path);
		public Task CreateDirectoryAsync(string path) { Directory.CreateDirectory(Full(path)); return Task.CompletedTask; }
		public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));
		public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));
		public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Full(path))));
		public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => OpenFileAsync(path, mode, access, FileShare.Read);
		public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => Task.FromResult<Stream>(new FileStream(Full(path), mode, access, share));
	}

	sealed class StubDeviceInfo : DeviceInfo {
		public StubDeviceInfo() => CurrentOrientation = DeviceOrientation.Portrait;
		public override Size PixelScreenSize => new Size(720, 1280);
		public override Size ScaledScreenSize => new Size(360, 640);
		public override double ScalingFactor => 2;
	}

	sealed class StubSystemResourcesProvider : ISystemResourcesProvider {
		public IResourceDictionary GetSystemResources() => new ResourceDictionary();
	}

	// Application.Properties, kept for the life of the process.
	sealed class StubDeserializer : IDeserializer {
		static IDictionary<string, object> s_saved = new Dictionary<string, object>();
		public Task<IDictionary<string, object>> DeserializePropertiesAsync() =>
			Task.FromResult<IDictionary<string, object>>(new Dictionary<string, object>(s_saved));
		public Task SerializePropertiesAsync(IDictionary<string, object> properties) {
			s_saved = new Dictionary<string, object>(properties);
			return Task.CompletedTask;
		}
	}
}

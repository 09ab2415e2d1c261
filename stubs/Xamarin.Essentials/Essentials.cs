// Stands in for Xamarin.Essentials: storage, folders, network, app and display info, browser and permissions of the phone.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Xamarin.Essentials {
	public static class FileSystem {
		// APPNAME_DATA_DIR, when set, keeps a run's data apart (tests); otherwise the user's local application data.
		public static string AppDataDirectory =>
			Directory.CreateDirectory(Environment.GetEnvironmentVariable("APPNAME_DATA_DIR") is string dir && dir.Length > 0
				? dir : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "AppName")).FullName;
		public static string CacheDirectory => Directory.CreateDirectory(Path.Combine(AppDataDirectory, "cache")).FullName;
	}

	// Kept in a JSON file in the data folder, so a saved login outlives the process.
	public static class SecureStorage {
		static readonly object s_lock = new object();
		static string FilePath => Path.Combine(FileSystem.AppDataDirectory, "securestorage.json");

		static Dictionary<string, string> Load() =>
			File.Exists(FilePath) ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();

		public static Task<string> GetAsync(string key) {
			lock (s_lock)
				return Task.FromResult(Load().TryGetValue(key, out var value) ? value : null);
		}

		public static Task SetAsync(string key, string value) {
			if (value == null) throw new ArgumentNullException(nameof(value));
			lock (s_lock) {
				var all = Load();
				all[key] = value;
				File.WriteAllText(FilePath, JsonConvert.SerializeObject(all));
			}
			return Task.CompletedTask;
		}
	}

	public enum NetworkAccess { Unknown, None, Local, ConstrainedInternet, Internet }

	public static class Connectivity {
		public static NetworkAccess NetworkAccess => NetworkAccess.Internet;
	}

	public static class AppInfo {
		public static string VersionString => "1.0";
	}

	// Named by a using alias in the app; nothing on it is called.
	public static class VersionTracking { }

	public static class DeviceDisplay {
		public static bool KeepScreenOn { get; set; }
	}

	public static class Browser {
		public static string LastOpened { get; private set; }
		public static Task OpenAsync(string uri) {
			LastOpened = uri;
			return Task.CompletedTask;
		}
	}

	public enum PermissionStatus { Unknown, Denied, Disabled, Granted, Restricted }

	// Each permission starts unasked; a request is granted, as a user tapping Allow would.
	public static class Permissions {
		static readonly Dictionary<Type, PermissionStatus> s_status = new Dictionary<Type, PermissionStatus>();

		public abstract class BasePermission { }
		public class StorageRead : BasePermission { }
		public class StorageWrite : BasePermission { }

		public static Task<PermissionStatus> CheckStatusAsync<TPermission>() where TPermission : BasePermission, new() {
			lock (s_status)
				return Task.FromResult(s_status.TryGetValue(typeof(TPermission), out var status) ? status : PermissionStatus.Unknown);
		}

		public static Task<PermissionStatus> RequestAsync<TPermission>() where TPermission : BasePermission, new() {
			lock (s_status)
				s_status[typeof(TPermission)] = PermissionStatus.Granted;
			return Task.FromResult(PermissionStatus.Granted);
		}
	}
}

// Stands in for Plugin.Permissions: each permission starts unasked, and a request is granted as a user tapping Allow would.
using System.Collections.Generic;
using System.Threading.Tasks;
using Plugin.Permissions.Abstractions;

namespace Plugin.Permissions.Abstractions {
	public enum Permission { Unknown, Camera }

	public enum PermissionStatus { Denied, Disabled, Granted, Restricted, Unknown }

	public interface IPermissions {
		Task<PermissionStatus> CheckPermissionStatusAsync(Permission permission);
		Task<Dictionary<Permission, PermissionStatus>> RequestPermissionsAsync(params Permission[] permissions);
	}
}

namespace Plugin.Permissions {
	public static class CrossPermissions {
		public static IPermissions Current { get; } = new GrantingPermissions();

		sealed class GrantingPermissions : IPermissions {
			readonly Dictionary<Permission, PermissionStatus> _status = new Dictionary<Permission, PermissionStatus>();

			public Task<PermissionStatus> CheckPermissionStatusAsync(Permission permission) {
				lock (_status)
					return Task.FromResult(_status.TryGetValue(permission, out var status) ? status : PermissionStatus.Unknown);
			}

			/// <summary>
			/// No prompt is shown and nothing lasts beyond the process, while the plugin asks the
			/// user through the platform's permission dialog.
			/// </summary>
			public Task<Dictionary<Permission, PermissionStatus>> RequestPermissionsAsync(params Permission[] permissions) {
				var result = new Dictionary<Permission, PermissionStatus>();
				lock (_status)
					foreach (var permission in permissions)
						result[permission] = _status[permission] = PermissionStatus.Granted;
				return Task.FromResult(result);
			}
		}
	}
}

using System.Threading.Tasks;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;

namespace AppName
{
    public static class Utils
    {
        /// <summary>
        /// Asks the user for the permission and gives the answer.
        /// </summary>
        public static async Task<PermissionStatus> CheckPermissions(Permission permission)
        {
            var results = await CrossPermissions.Current.RequestPermissionsAsync(permission);
            return results[permission];
        }
    }
}

/*
 * Requests a single runtime permission and reports whether it ends up granted.
 */
using System;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using System.Threading.Tasks;

namespace XMediaLocal
{
    public class Permisos
    {
        public async Task<bool> Permiso(Permission permiso)
        {
            var estado = await CrossPermissions.Current.CheckPermissionStatusAsync(permiso);

            // The status from the check above is replaced by the request result, so the request is
            // made whatever that status was.
            var otroPermiso = await CrossPermissions.Current.RequestPermissionsAsync(permiso);
            estado = otroPermiso[permiso];

            return estado == PermissionStatus.Granted;
           

        }
    }
}

// Stand-in for Plugin.Permissions (the phone's permission prompts), which no registry here serves.
// Only the members the app calls. A permission starts Unknown; a request asks on the console
// (yes/no) and the answer is kept for the run; after a denial the rationale is to be shown.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Plugin.Permissions.Abstractions;

namespace Plugin.Permissions.Abstractions
{
    public enum Permission { Location }

    public enum PermissionStatus { Denied, Granted, Unknown }
}

namespace Plugin.Permissions
{
    public class CrossPermissions
    {
        static readonly CrossPermissions current = new CrossPermissions();
        readonly Dictionary<Permission, PermissionStatus> answers = new Dictionary<Permission, PermissionStatus>();

        public static CrossPermissions Current => current;

        public Task<PermissionStatus> CheckPermissionStatusAsync(Permission permission)
        {
            return Task.FromResult(answers.TryGetValue(permission, out var status) ? status : PermissionStatus.Unknown);
        }

        public async Task<bool> ShouldShowRequestPermissionRationaleAsync(Permission permission)
        {
            return await CheckPermissionStatusAsync(permission) == PermissionStatus.Denied;
        }

        public Task<Dictionary<Permission, PermissionStatus>> RequestPermissionsAsync(params Permission[] permissions)
        {
            var results = new Dictionary<Permission, PermissionStatus>();
            foreach (var permission in permissions)
            {
                Console.WriteLine($"Permission: allow {permission} (yes/no)?");
                string answer = Console.ReadLine()?.Trim().ToLowerInvariant();
                answers[permission] = answer == "yes" || answer == "y" ? PermissionStatus.Granted : PermissionStatus.Denied;
                results[permission] = answers[permission];
            }
            return Task.FromResult(results);
        }
    }
}

// Stand-in for the phone's storage permission prompt (MAUI Essentials' Permissions, which the
// plain net10.0 build cannot ask). In the global namespace, this class is what the app's calls to
// Permissions reach. It starts not granted; RequestAsync asks, and the phone's next input line
// answers (allow grants, anything else denies). The answer holds until the phone exits.
public static class Permissions
{
    internal static PermissionStatus storage;

    public class StorageWrite
    {
    }

    public static Task<PermissionStatus> CheckStatusAsync<T>() => Task.FromResult(storage);

    public static async Task<PermissionStatus> RequestAsync<T>()
    {
        if (storage == PermissionStatus.Unknown)
        {
            var answer = await CamisaMLS.Phone.Ask($"permission: allow {typeof(T).Name}? (allow/deny)");
            storage = answer == "allow" ? PermissionStatus.Granted : PermissionStatus.Denied;
        }

        return storage;
    }
}

// Stand-in for the WinRT launcher (Windows.System), which is not served for net48. There is no
// launcher here, so every launch answers false.
using System;
using System.Threading.Tasks;

namespace Windows.System
{
    public class LauncherOptions
    {
        public bool IgnoreAppUriHandlers { get; set; }
    }
    public static class Launcher
    {
        public static Task<bool> LaunchUriAsync(Uri uri, LauncherOptions options)
        {
            return Task.FromResult(false);
        }
    }
}

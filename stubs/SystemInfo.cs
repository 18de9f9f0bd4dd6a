// Stand-in for the system information domain of the controller SDK, which asks the controller
// (a device that can't be had here) for its installed options. No option is installed until the
// host or a test installs it with SetInstalledOptions.
using System.Collections.Generic;

namespace DRAVEVIO.Robotics.Controllers.SystemInfoDomain
{
    public static class SystemInfo
    {
        private static readonly HashSet<string> _options = new HashSet<string>();

        /// <summary>
        /// Replaces the installed options with the given ones.
        /// </summary>
        public static void SetInstalledOptions(params string[] options)
        {
            _options.Clear();
            _options.UnionWith(options);
        }

        public static bool IsOptionPresent(string option)
        {
            return _options.Contains(option);
        }
    }
}

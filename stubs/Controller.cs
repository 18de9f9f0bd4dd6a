// Stand-in for the robot controller of the controller SDK (DRAVEVIO.Robotics.Controllers), a
// device that can't be had here. It holds only what this library calls: a controller whose
// configuration database answers from entries that the host hands in with Load.
using System;
using System.Collections.Generic;

namespace DRAVEVIO.Robotics.Controllers
{
    public class Controller : IDisposable
    {
        private readonly ConfigurationDomain.ConfigurationDatabase _configuration = new ConfigurationDomain.ConfigurationDatabase();

        public ConfigurationDomain.ConfigurationDatabase Configuration
        {
            get
            {
                return _configuration;
            }
        }

        public void Dispose()
        {
        }
    }

    public static class ConfigurationDomain
    {
        /// <summary>
        /// Every controller reads the same entries, as they all stand for the one controller.
        /// </summary>
        public class ConfigurationDatabase
        {
            private static readonly Dictionary<string, string> _values = new Dictionary<string, string>();

            /// <summary>
            /// Replaces the stored entries with the given lines, one
            /// DOMAIN/TYPE/INSTANCE/ATTRIBUTE=value line per entry; lines without '=' are skipped.
            /// </summary>
            public static void Load(IEnumerable<string> entries)
            {
                _values.Clear();
                foreach (string entry in entries)
                {
                    int separator = entry.IndexOf('=');
                    if (separator > 0)
                    {
                        _values[entry.Substring(0, separator).Trim()] = entry.Substring(separator + 1).Trim();
                    }
                }
            }

            /// <summary>
            /// Returns the value stored for domain, type, instance and attribute, or an empty
            /// string when there is none.
            /// </summary>
            public string Read(string[] path)
            {
                string value;
                return _values.TryGetValue(string.Join("/", path), out value) ? value : string.Empty;
            }
        }
    }
}

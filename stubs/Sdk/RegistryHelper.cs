// Stand-in for the platform SDK's registry helper (Torritix.GalveVex.Sdk.Common.Utilities.Helpers)
// over the Windows registry: an in-memory set of keys and values, empty until a test or the
// example fills it with SetValue.
using System.Collections.Concurrent;

namespace Torritix.GalveVex.Sdk.Common.Utilities.Helpers
{
    public static class RegistryHelper
    {
        private static readonly ConcurrentDictionary<string, ConcurrentDictionary<string, object>> Keys = new(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Creates the key where it is absent, and sets one of its values.
        /// </summary>
        public static void SetValue(string keyFullName, string valueName, object value) =>
            Keys.GetOrAdd(keyFullName, _ => new(StringComparer.OrdinalIgnoreCase))[valueName] = value;

        /// <summary>
        /// Opens a key by its full name, such as HKEY_LOCAL_MACHINE\SOFTWARE; null where it is absent.
        /// </summary>
        public static RegistryKeyEntry OpenRegistryKeyFromFullName(string keyFullName) =>
            Keys.TryGetValue(keyFullName, out var values) ? new RegistryKeyEntry(values) : null;
    }

    public sealed class RegistryKeyEntry : IDisposable
    {
        private readonly IReadOnlyDictionary<string, object> _values;

        internal RegistryKeyEntry(IReadOnlyDictionary<string, object> values)
        {
            _values = values;
        }

        /// <summary>
        /// The named value, or null where the key has no such value.
        /// </summary>
        public object GetValue(string name) => _values.TryGetValue(name, out var value) ? value : null;

        public void Dispose()
        {
        }
    }
}

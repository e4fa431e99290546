// Stand-in for the platform SDK's extension methods (Torritix.GalveVex.Sdk.Common.Utilities.Extensions),
// written from the library's calls.
using Torritix.Client.Framework.Common.Annotations;

namespace Torritix.GalveVex.Sdk.Common.Utilities.Extensions
{
    public static class SdkExtensions
    {
        /// <summary>
        /// The first attribute of type <typeparamref name="T"/>, or null where there is none.
        /// </summary>
        public static T GetFirstOrNull<T>(this IEnumerable<Attribute> attributes)
            where T : Attribute => attributes.OfType<T>().FirstOrDefault();

        /// <summary>
        /// The plugin's version, parsed from its attribute.
        /// </summary>
        public static Version GetVersion(this PluginAttribute plugin) => Version.Parse(plugin.Version);
    }
}

using Torritix.Client.Framework.Common.Annotations;
using Torritix.GalveVex.Sdk.Exceptions;
using Torritix.GalveVex.Sdk.Logger;
using System.Reflection;

namespace Torritix.GalveVex.Common.Utilities.Extensions
{
    public static class TypeExtensions
    {
        /// <summary>
        /// Gets the <see cref="PluginAttribute"/> applied to the class. Throws
        /// a <see cref="DtpException"/> if the attribute doesn't exist.
        /// </summary>
        /// <param name="t">The <see cref="Type"/> of the class</param>
        public static PluginAttribute GetPluginAttribute(this Type t)
        {
            // The attribute lookup also searches base classes, so an inherited PluginAttribute
            // satisfies this.
            return t.GetCustomAttribute<PluginAttribute>() ??
                throw new DtpException("PluginAttribute is not applied to class");
        }

        /// <summary>
        /// Find all methods in the type that are annotated with the particular attribute type.
        /// </summary>
        /// <typeparam name="T">The type of the attribute</typeparam>
        /// <param name="t">The type to search for methods that have the annotation</param>
        public static IEnumerable<MethodInfo> GetMethodsWithAttribute<T>(this Type t)
            where T : Attribute
        {
            // Includes private and static methods; without BindingFlags.DeclaredOnly, public and
            // protected inherited methods are searched too, but private ones on base classes are
            // not.
            return t.GetMethods(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
                .Where(m => m.GetCustomAttribute<T>() is not null);
        }

        /// <summary>
        /// Find all methods and attributes in the type that are annotated with the particular attribute type.
        /// </summary>
        /// <typeparam name="T">The type of the attribute</typeparam>
        /// <param name="t">The type to search for methods that have the annotation</param>
        public static IEnumerable<(MethodInfo, T)> GetMethodsAndAttribute<T>(this Type t)
            where T : Attribute
        {
            // The attribute is read twice per method, once to filter and once to pair; the
            // null-forgiving operator relies on the filter having passed.
            return t.GetMethods(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
                    .Where(m => m.GetCustomAttribute<T>() is not null)
                    .Select((m) => (m, m.GetCustomAttribute<T>()!));
        }
    }
}

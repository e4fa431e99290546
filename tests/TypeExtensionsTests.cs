/*
 * Checks the reflection helpers from Utilities.Extensions. GetPluginAttribute reads the Plugin
 * attribute through inheritance and throws DtpException where it is absent. The two method
 * searches find attributed methods whether public, private or static. The nested Mark types form a
 * small hierarchy to search.
 */
using System.Reflection;
using Torritix.GalveVex.Common.Utilities.Extensions;
using Torritix.GalveVex.Sdk.Exceptions;

namespace Torritix.GalveVex.Common.Tests
{
    /// <summary>
    /// A plugin's attribute and its annotated methods.
    /// </summary>
    public class TypeExtensionsTests
    {
        /// <summary>
        /// Carries a name so the pair search can be checked for returning the matching attribute
        /// with each method.
        /// </summary>
        [AttributeUsage(AttributeTargets.Method)]
        private class MarkAttribute : Attribute
        {
            public MarkAttribute(string name)
            {
                Name = name;
            }

            public string Name { get; }
        }

        private class Marked
        {
            [Mark("public")]
            public void Public()
            {
            }

            /// <summary>
            /// Private to the base class, so reflection on MarkedSubclass does not return it, and
            /// the tests expect it absent.
            /// </summary>
            [Mark("private base")]
            private void PrivateBase()
            {
            }
        }

        private class MarkedSubclass : Marked
        {
            [Mark("private static")]
            private static void PrivateStatic()
            {
            }

            /// <summary>
            /// Has no attribute, so neither search may return it.
            /// </summary>
            public void Unmarked()
            {
            }
        }

        /// <summary>
        /// Declares nothing itself; the version 2.1.0 comes from TestPlugin's Plugin attribute.
        /// </summary>
        private class SubPlugin : TestPlugin
        {
        }

        [Fact]
        public void PluginAttributeIsFoundOnSubclasses()
        {
            Assert.Equal("2.1.0", typeof(SubPlugin).GetPluginAttribute().Version);
            // Marked has no Plugin attribute, so the lookup throws.
            Assert.Throws<DtpException>(() => typeof(Marked).GetPluginAttribute());
        }

        [Fact]
        public void AnnotatedMethodsAreFound()
        {
            // Reflection gives no fixed method order, so names are sorted then reversed:
            // PrivateStatic sorts before Public, giving Public first.
            Assert.Equal(new[] { "Public", "PrivateStatic" }, typeof(MarkedSubclass).GetMethodsWithAttribute<MarkAttribute>().Select(m => m.Name).Order().Reverse());
            // The tuples sort by method name first, so PrivateStatic comes before Public.
            Assert.Equal(new[] { ("PrivateStatic", "private static"), ("Public", "public") },
                typeof(MarkedSubclass).GetMethodsAndAttribute<MarkAttribute>().Select(p => (p.Item1.Name, p.Item2.Name)).Order());
        }
    }
}

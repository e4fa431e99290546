/*
 * TestPlugin's fan diagnostic offers the Quick and Extended types for an item, and
 * IsSupportedDiagnosticType returns true for those. It throws a different exception for each kind
 * of bad request: a blank item id, an unknown diagnostic GUID, a value outside FanDiagnosticType,
 * or a defined type such as Stress that the diagnostic does not offer.
 */
using Torritix.GalveVex.DiagnosticResults;

namespace Torritix.GalveVex.Common.Tests
{
    /// <summary>
    /// The diagnostic types that a plugin supports.
    /// </summary>
    public class DiagnosticTypeTests
    {
        [Fact]
        public void PluginSupportsTheScriptsOfItsDiagnostic()
        {
            var plugin = new TestPlugin();

            // The comparison is ordered: Quick comes before Extended.
            Assert.Equal(new Enum[] { FanDiagnosticType.Quick, FanDiagnosticType.Extended }, plugin.GetSupportedDiagnosticTypes("FAN_0"));
            Assert.True(plugin.IsSupportedDiagnosticType(FanDiagnosticResult.Id, "FAN_0", FanDiagnosticType.Extended));
        }

        [Fact]
        public void UnsupportedRequestsAreRefused()
        {
            var plugin = new TestPlugin();

            // An item id of only whitespace counts as missing and raises ArgumentNullException.
            Assert.Throws<ArgumentNullException>(() => plugin.IsSupportedDiagnosticType(FanDiagnosticResult.Id, " ", FanDiagnosticType.Quick));
            var unknown = Assert.Throws<ArgumentException>(() => plugin.IsSupportedDiagnosticType(Guid.NewGuid(), "FAN_0", FanDiagnosticType.Quick));
            Assert.StartsWith("Unknown diagnostic", unknown.Message);
            // 9 names no FanDiagnosticType member, and the message gives the enum name and the raw
            // value.
            var undefined = Assert.Throws<ArgumentException>(() => plugin.IsSupportedDiagnosticType(FanDiagnosticResult.Id, "FAN_0", (FanDiagnosticType)9));
            Assert.Equal("FanDiagnosticType does not contain a value 9", undefined.Message);
            // Stress is a defined member but is not among the supported types listed above.
            var unsupported = Assert.Throws<ArgumentException>(() => plugin.IsSupportedDiagnosticType(FanDiagnosticResult.Id, "FAN_0", FanDiagnosticType.Stress));
            Assert.Equal("FanDiagnosticResult does not support diagnostic type Stress", unsupported.Message);
        }
    }
}

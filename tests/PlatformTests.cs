/*
 * Covers helpers that read platform state. Power status follows the AC line status set on
 * Kernel32, and the manufacturer is read from values under the SystemInformation registry key.
 * Folder paths are built under CommonApplicationData, and SafeInvoke logs an exception instead of
 * letting it escape. The power and registry tests change shared values; the power test resets its
 * value in finally.
 */
using PInvoke;
using Torritix.GalveVex.Common.Utilities.BaseClasses;
using Torritix.GalveVex.Common.Utilities.Helpers;
using Torritix.GalveVex.Sdk.Common.Utilities.Helpers;
using Torritix.GalveVex.Sdk.Common.Utilities.Logging;
using Torritix.GalveVex.TelemetryData;

namespace Torritix.GalveVex.Common.Tests
{
    /// <summary>
    /// Power source, the platform's maker, known folders and logged failures.
    /// </summary>
    public class PlatformTests
    {
        private const string SystemInformation = "HKEY_LOCAL_MACHINE\\SYSTEM\\CurrentControlSet\\Control\\SystemInformation";

        [Fact]
        public void PowerStatusFollowsTheACLine()
        {
            try
            {
                // Unknown maps to PowerStatus.Unknown, Online maps to PluggedIn and Offline maps
                // to Battery.
                Assert.Equal(PowerStatus.Unknown, PowerStatusHelper.GetCurrentPowerStatus());
                Kernel32.StandInACLineStatus = Kernel32.ACLineStatus.Online;
                Assert.Equal(PowerStatus.PluggedIn, PowerStatusHelper.GetCurrentPowerStatus());
                Kernel32.StandInACLineStatus = Kernel32.ACLineStatus.Offline;
                Assert.Equal(PowerStatus.Battery, PowerStatusHelper.GetCurrentPowerStatus());
            }
            finally
            {
                // The reset returns the shared value to Unknown for tests that run later.
                Kernel32.StandInACLineStatus = Kernel32.ACLineStatus.Unknown;
            }
        }

        [Fact]
        public void PlatformMakerIsReadFromTheRegistry()
        {
            Assert.False(BaseDiagnostic.IsTorritixPlatform());
            RegistryHelper.SetValue(SystemInformation, "SystemProductName", "Galve 5");
            // A product name alone gives no manufacturer, because only SystemManufacturer is read.
            Assert.Null(BaseDiagnostic.GetManufacturer());
            Assert.False(BaseDiagnostic.IsTorritixPlatform());

            // "Contoso Torritix" contains the word Torritix yet is refused, so the test is not a
            // plain substring match, and "cyberel" is accepted.
            foreach (var (maker, expected) in new[] { ("Torritix Inc.", true), ("cyberel", true), ("Contoso Torritix", false) })
            {
                RegistryHelper.SetValue(SystemInformation, "SystemManufacturer", maker);
                Assert.Equal(maker, BaseDiagnostic.GetManufacturer());
                Assert.Equal(expected, BaseDiagnostic.IsTorritixPlatform());
            }
        }

        [Fact]
        public void KnownFoldersNestUnderCommonApplicationData()
        {
            var root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Torritix");

            Assert.Equal(root, KnownFolders.CommonTorritixData);
            Assert.Equal(Path.Combine(root, "DTP", "Logs"), KnownFolders.TorritixGalveVexPlatformLogs);
            Assert.Equal(Path.Combine(root, "DTP", "DB", "SecureStore"), KnownFolders.SecureStore);
        }

        [Fact]
        public void SafeInvokeLogsTheFailure()
        {
            var log = LogCapture.Of(() => BaseDiagnostic.SafeInvoke(DtpLog.Create("Safe"), () => throw new InvalidOperationException("fan stuck"), "spin-up failed"));

            // The log line gives the level in brackets, the logger name, the message, then the
            // exception type and its message.
            Assert.Contains("[Error] Safe: spin-up failed System.InvalidOperationException: fan stuck", log);
        }
    }
}

/*
 * Driver checks read a device list file whose path comes from the GALVEVEX_DEVICES environment
 * variable. Each test rewrites or deletes that file first, so all the tests here share it.
 * DeviceDriverErrorCheck looks up a device by class and item id and treats its problem code as a
 * driver error, with 28 counted as an error and 0 as none. TorritixInsDriverCheck checks the
 * instrumentation device the same way, and DeviceStatus with checkDriver set folds these checks
 * into its result. The last test checks the managed RAWINPUT layout against the native byte
 * offsets.
 */
using System.Runtime.InteropServices;
using Torritix.GalveVex.Common.Utilities.WindowsPlatform;
using Torritix.GalveVex.DiagnosticResults;

namespace Torritix.GalveVex.Common.Tests
{
    /// <summary>
    /// Device driver checks over the devices that the setupapi and cfgmgr32 stand-ins list.
    /// </summary>
    public class DriverCheckTests
    {
        /// <summary>
        /// The device list writes this class once inside braces and once bare.
        /// </summary>
        private static readonly Guid FanClass = new("4d36e97d-e325-11ce-bfc1-08002be10318");

        private static readonly Guid InstrumentationClass = new("e1c7dabe-63de-4630-a4de-a4adc0503be3");

        /// <summary>
        /// Rewrites the device list that the test command names: class GUID, instance id, problem code.
        /// </summary>
        private static void WriteDevices(string instrumentationProblem) =>
            File.WriteAllLines(Environment.GetEnvironmentVariable("GALVEVEX_DEVICES")!, new[]
            {
                $"{{{FanClass}}} ACPI\\FAN0001\\1 28",
                $"{FanClass} ACPI\\FAN0002\\1 0",
                "{4d36e968-e325-11ce-bfc1-08002be10318} PCI\\FAN0003\\1 10",
                $"{InstrumentationClass} ROOT\\TORRITIXINS\\0000 {instrumentationProblem}",
            });

        [Fact]
        public void FindsDriverErrorOfDeviceInClass()
        {
            WriteDevices("0");
            var plugin = new TestPlugin();

            // The item id ACPI_FAN0001 is checked against the listed instance ACPI\FAN0001\1,
            // whose problem code 28 makes the check true.
            Assert.True(plugin.DeviceDriverErrorCheck(FanClass, "ACPI_FAN0001"));
            Assert.False(plugin.DeviceDriverErrorCheck(FanClass, "ACPI_FAN0002"));
            // FAN0003 has a nonzero code but is listed under another class GUID, so a lookup under
            // FanClass returns false.
            Assert.False(plugin.DeviceDriverErrorCheck(FanClass, "PCI_FAN0003"));
            // The instrumentation device was written with problem code 0, so no error is reported.
            Assert.False(plugin.TorritixInsDriverCheck());
        }

        [Fact]
        public void DeviceStatusTellsWhichDriversAreInstalled()
        {
            WriteDevices("0");
            var plugin = new TestPlugin { ConnectedItemIds = { "ACPI_FAN0001", "ACPI_FAN0002" } };

            var status = plugin.DeviceStatus(null, null, deviceClass: FanClass, checkDriver: true);

            // The third slot is false for FAN0001, whose code is 28, and true for FAN0002, whose
            // code is 0. Passing null for progress is accepted here.
            Assert.Equal(new[] { ("ACPI_FAN0001", true, false), ("ACPI_FAN0002", true, true) }, status);
        }

        [Fact]
        public void InstrumentationDriverErrorStopsTheRun()
        {
            WriteDevices("10");
            var plugin = new TestPlugin { ConnectedItemIds = { "ACPI_FAN0002" } };
            var progress = new ProgressLog();

            // Problem code 10 on the instrumentation device ends the run: no statuses are
            // returned, and a single final DeviceDriverIssue update names the connected item,
            // although that item's own code is 0.
            Assert.Empty(plugin.DeviceStatus(null, progress, checkDriver: true));

            var update = Assert.Single(progress.Updates);
            Assert.Equal(ResultType.DeviceDriverIssue, update.Result);
            Assert.Equal("ACPI_FAN0002", update.DeviceId);
            Assert.True(update.IsDiagnosticCompleted);
        }

        [Fact]
        public void UnreadableDeviceListIsAnError()
        {
            File.Delete(Environment.GetEnvironmentVariable("GALVEVEX_DEVICES")!);

            // Assert.Throws matches the exact type, so a missing list surfaces as a plain
            // Exception.
            Assert.Throws<Exception>(() => new TestPlugin().DeviceDriverErrorCheck(FanClass, "ACPI_FAN0001"));
        }

        [Fact]
        public void RawInputDataFollowsThe64BitHeader()
        {
            // A native RAWINPUT of a 64-bit process: a 24-byte header, then the mouse data, whose lLastX is at 12.
            var raw = new byte[64];
            BitConverter.GetBytes(42).CopyTo(raw, 24 + 12);
            // The array is pinned so its address stays fixed while Marshal reads it. Freeing the
            // handle right after is fine because PtrToStructure returns a copy of the struct.
            var pinned = GCHandle.Alloc(raw, GCHandleType.Pinned);
            var input = Marshal.PtrToStructure<WindowsNativeConstants.RawInput>(pinned.AddrOfPinnedObject());
            pinned.Free();

            Assert.Equal(42, input.Mouse.LastX);
        }
    }
}

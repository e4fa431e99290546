/*
 * Exercises how TestPlugin chooses devices: which collected items are testable, whether a
 * selection is among the valid ids, how a PnP id is cut from an item id, and how DeviceStatus
 * turns requested ids into status tuples or progress updates. ProgressLog records each update so
 * the device, result and overall percentage can be checked. When DeviceStatus sends updates in
 * these tests, it returns an empty list. The overall percentage is spread across the requested
 * items.
 */
using Torritix.GalveVex.DiagnosticResults;

namespace Torritix.GalveVex.Common.Tests
{
    /// <summary>
    /// The items a plugin can test, and which of them a run tests.
    /// </summary>
    public class DeviceTests
    {
        [Fact]
        public void ValidItemIdsAreTheTestableCollectedItems()
        {
            var plugin = new TestPlugin
            {
                Collected =
                {
                    new CommodityDataCommonFormat { DeviceItemId = "FAN_0" },
                    new CommodityDataCommonFormat { DeviceItemId = "FAN_1", IsTestable = false },
                },
            };

            // FAN_1 is dropped because IsTestable is false, while FAN_0 sets no IsTestable and is
            // kept.
            Assert.Equal(new[] { "FAN_0" }, plugin.GetValidItemIds());
        }

        [Fact]
        public void AnyDeviceAvailable()
        {
            var plugin = new TestPlugin();
            var valid = new List<string> { "FAN_0" };

            // A null selection counts as available when the valid list is not empty.
            Assert.True(plugin.IsAnyDeviceAvailable(valid, null));
            Assert.False(plugin.IsAnyDeviceAvailable(new List<string>(), " "));
            // A null valid list gives false even though the selection names a real device.
            Assert.False(plugin.IsAnyDeviceAvailable(null, "FAN_0"));
            // Matching ignores case, so "fan_0" finds "FAN_0".
            Assert.True(plugin.IsAnyDeviceAvailable(valid, "fan_0"));
            Assert.False(plugin.IsAnyDeviceAvailable(valid, "FAN_1"));
        }

        [Fact]
        public void PnpDeviceIdFollowsTheFirstUnderscore()
        {
            var plugin = new TestPlugin();

            // Everything after the first underscore is kept, so "PCI_VEN_1" gives "VEN_1" with its
            // later underscore intact. An id with no underscore is returned whole.
            Assert.Equal("VEN_1", plugin.GetPnpDeviceId("PCI_VEN_1"));
            Assert.Equal("FAN0001", plugin.GetPnpDeviceId("FAN0001"));
        }

        [Fact]
        public void UnsupportedProcessReportsEveryItemAsCannotRun()
        {
            var plugin = new TestPlugin { ProcessSupported = false, ConnectedItemIds = { "FAN_0" } };
            var progress = new ProgressLog();

            // With the process unsupported, each connected item gets a final CannotRun update and
            // nothing is returned. A null selection falls back to ConnectedItemIds.
            Assert.Empty(plugin.DeviceStatus(null, progress, appProcessId: 42));
            var update = Assert.Single(progress.Updates);
            Assert.Equal(("FAN_0", ResultType.CannotRun, "NotSupported", "NotApplicable", 100, true),
                (update.DeviceId, update.Result, update.ErrorCodeDescription, update.REKey, update.OverallProgress, update.IsDiagnosticCompleted));

            progress.Updates.Clear();
            Assert.Empty(plugin.DeviceStatus(new List<string> { "FAN_0", "FAN_1", "FAN_2" }, progress, appProcessId: 42));
            // Overall progress is item position over count with the fraction truncated: 1/3 gives
            // 33, 2/3 gives 66, and only the last update marks the run complete at 100.
            Assert.Equal(new[] { ("FAN_0", 33, false), ("FAN_1", 66, false), ("FAN_2", 100, true) },
                progress.Updates.Select(u => (u.DeviceId, u.OverallProgress, u.IsDiagnosticCompleted)));
        }

        [Fact]
        public void NothingToTestIsReportedAsNoDevice()
        {
            var plugin = new TestPlugin();
            var progress = new ProgressLog();

            // A selection holding only an empty id, with nothing connected, yields one NoDevice
            // update whose device id is null.
            Assert.Empty(plugin.DeviceStatus(new List<string> { "" }, progress));
            var update = Assert.Single(progress.Updates);
            Assert.Equal((null, ResultType.NoDevice, 100, true), (update.DeviceId, update.Result, update.OverallProgress, update.IsDiagnosticCompleted));

            progress.Updates.Clear();
            plugin.ConnectedItemIds.Add("FAN_0");
            // FAN_0 is connected but neither requested id matches, so each gets its own update:
            // 1/2 gives 50 and 2/2 gives 100.
            Assert.Empty(plugin.DeviceStatus(new List<string> { "FAN_1", "FAN_2" }, progress));
            Assert.Equal(new[] { ("FAN_1", 50, false), ("FAN_2", 100, true) },
                progress.Updates.Select(u => (u.DeviceId, u.OverallProgress, u.IsDiagnosticCompleted)));
        }

        [Fact]
        public void SelectedItemsAreMatchedToConnectedOnes()
        {
            var plugin = new TestPlugin { ConnectedItemIds = { "FAN_0", "FAN_1" } };
            var progress = new ProgressLog();

            // Requested ids keep their own spelling ("fan_1") but are matched against connected
            // ids without regard to case. The unconnected FAN_9 gets false in the second slot, and
            // no progress update is sent.
            Assert.Equal(new[] { ("fan_1", true, true), ("FAN_9", false, true) }, plugin.DeviceStatus(new List<string> { "fan_1", "FAN_9" }, progress));
            // A null selection returns every connected id.
            Assert.Equal(new[] { ("FAN_0", true, true), ("FAN_1", true, true) }, plugin.DeviceStatus(null, progress));
            Assert.Empty(progress.Updates);
        }
    }
}

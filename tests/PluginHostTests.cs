/*
 * Constructing a plugin derived from TestPlugin scans it for methods marked [DiagnosticMethod].
 * From each method's result type the plugin builds datatype metadata, stamped with the plugin GUID
 * and the version in its [Plugin] attribute, plus a route that lets RunDiagnosticAsync dispatch by
 * datatype GUID. A method of the wrong shape is logged and left out, and construction still
 * succeeds. A run checks its arguments, skips blank item ids and waits for any other run to
 * finish.
 */
using Torritix.Client.Framework.Common.Annotations;
using Torritix.GalveVex.Common.PluginInterfaces.Instrumentation;
using Torritix.GalveVex.Common.Utilities.Extensions;
using Torritix.GalveVex.DiagnosticResults;
using Torritix.GalveVex.Metadata;
using Torritix.GalveVex.Sdk.Common;
using Torritix.GalveVex.Sdk.Common.Identifiers;
using Torritix.GalveVex.Sdk.Exceptions;
using Torritix.GalveVex.Sdk.Metadata;

namespace Torritix.GalveVex.Common.Tests
{
    /// <summary>
    /// Its metadata declares no argument type.
    /// </summary>
    public sealed partial class DiskCheckResult : IMetadataProvider<IDiagnosticDatatypeMetadata>
    {
        public static readonly Guid Id = new("9b2e4c61-0d7a-4f38-b5e1-6a3c8d2f7e90");

        /// <summary>
        /// A new metadata object is built on each get. It sets no ArgumentType, and a
        /// DiskCheckResult run given null arguments still succeeds.
        /// </summary>
        public IDiagnosticDatatypeMetadata Metadata => new DiagnosticDatatypeMetadata
        {
            Name = nameof(DiskCheckResult), DatatypeId = new DatatypeId(Id), Version = new Version(1, 0), CommodityType = CommodityType.Storage,
        };
    }

    /// <summary>
    /// A host registers a plugin's diagnostics and runs them by id.
    /// </summary>
    public class PluginHostTests
    {
        /// <summary>
        /// The attribute's "2.3.0" string is what becomes PluginVersion in the published metadata.
        /// </summary>
        [Plugin("2.3.0")]
        private class DiskPlugin : TestPlugin
        {
            /// <summary>
            /// The method is private and is still found. Its shape is item ids, arguments, progress
            /// and cancellation token, returning a task of datatype items.
            /// </summary>
            [DiagnosticMethod]
            private Task<List<DiagnosticsDatatypeItem<DiskCheckResult>>> RunDiskAsync(
                List<string> itemIds, IDiagnosticArguments arguments, IProgress<ProgressUpdate> progress, CancellationToken cancellationToken) =>
                Task.FromResult(itemIds.Select(id => new DiagnosticsDatatypeItem<DiskCheckResult>(new DiskCheckResult { Name = id }, id, DateTimeOffset.UtcNow)).ToList());
        }

        [Plugin("2.2.0")]
        private class MisshapedPlugin : TestPlugin
        {
            /// <summary>
            /// With three parameters instead of four, construction logs an error and leaves this
            /// method out.
            /// </summary>
            [DiagnosticMethod]
            private Task<List<DiagnosticsDatatypeItem<FanDiagnosticResult>>> RunWithoutArgumentsAsync(
                List<string> itemIds, IProgress<ProgressUpdate> progress, CancellationToken cancellationToken) => throw new NotImplementedException();
        }

        [Fact]
        public void RegistersDiagnosticsAndPublishesMetadataStamped()
        {
            IDiagnostic plugin = new TestPlugin();

            // TestPlugin registers exactly one diagnostic.
            var metadata = Assert.Single(plugin.GetDatatypeMetadata());
            Assert.Equal(FanDiagnosticResult.Id, metadata.DatatypeId.Value);
            Assert.Equal(TestPlugin.PluginGuid, metadata.PluginId);
            Assert.Equal(new Version(2, 1, 0), metadata.PluginVersion);
        }

        [Fact]
        public void MisshapedMethodIsLoggedAndSkipped()
        {
            MisshapedPlugin plugin = null;
            var log = LogCapture.Of(() => plugin = new MisshapedPlugin());

            // The single remaining entry carries 2.2.0 from MisshapedPlugin's own attribute, not
            // TestPlugin's 2.1.0.
            Assert.Equal(new Version(2, 2, 0), Assert.Single(plugin.GetDatatypeMetadata()).PluginVersion);
            // The log line names the logger TestPlugin and then the concrete class.
            Assert.Contains("[Error] TestPlugin: MisshapedPlugin: Error building metadata and routing information: The number of parameters on a diagnostic method must be 4", log);
        }

        [Fact]
        public async Task RunsDiagnosticById()
        {
            IDiagnostic plugin = new TestPlugin();

            // The whitespace id " " is dropped, so one item comes back, and its ResultKey echoes
            // the requested type name.
            var items = await plugin.RunDiagnosticAsync(FanDiagnosticResult.Id, new List<string> { "FAN_1", " " },
                new FanDiagnosticArguments { DiagnosticType = FanDiagnosticType.Extended }, null, CancellationToken.None);

            var result = Assert.Single(items).Deserialize<FanDiagnosticResult>();
            Assert.Equal("FAN_1", result.ItemId);
            Assert.Equal("Extended", result.ResultKey);
        }

        [Fact]
        public async Task RunChecksItsArguments()
        {
            IDiagnostic plugin = new TestPlugin();

            // Null arguments for the fan diagnostic fall back to Quick.
            var items = await plugin.RunDiagnosticAsync(FanDiagnosticResult.Id, new List<string> { "FAN_1" }, null, null, CancellationToken.None);
            Assert.Equal("Quick", Assert.Single(items).Deserialize<FanDiagnosticResult>().ResultKey);
            items = await new DiskPlugin().RunDiagnosticAsync(DiskCheckResult.Id, new List<string> { "DISK_0" }, null, null, CancellationToken.None);
            Assert.Equal("DISK_0", Assert.Single(items).Deserialize<DiskCheckResult>().Name);

            // An arguments object of the wrong type is refused with ArgumentException.
            await Assert.ThrowsAsync<ArgumentException>(() =>
                plugin.RunDiagnosticAsync(FanDiagnosticResult.Id, null, new OtherArguments(), null, CancellationToken.None));
            // An unknown diagnostic GUID raises DtpException, whose message names the requested
            // item id.
            var unknown = await Assert.ThrowsAsync<DtpException>(() =>
                plugin.RunDiagnosticAsync(Guid.NewGuid(), new List<string> { "FAN_1" }, null, null, CancellationToken.None));
            Assert.Contains("item ID 'FAN_1'", unknown.Message);
        }

        [Fact]
        public async Task RunsOneDiagnosticAtATime()
        {
            // Each run waits on Gate until SetResult. Running counts the runs in progress and
            // MostRunning keeps the highest count seen.
            var plugin = new TestPlugin { Gate = new TaskCompletionSource() };
            var arguments = new FanDiagnosticArguments();

            var first = plugin.RunDiagnosticAsync(FanDiagnosticResult.Id, new List<string> { "FAN_0" }, arguments, null, CancellationToken.None);
            var second = plugin.RunDiagnosticAsync(FanDiagnosticResult.Id, new List<string> { "FAN_1" }, arguments, null, CancellationToken.None);
            await Task.Delay(100);
            // After the delay only the first run is inside, and the second is still waiting.
            Assert.Equal(1, plugin.Running);
            Assert.False(second.IsCompleted);

            plugin.Gate.SetResult();
            await Task.WhenAll(first, second);
            // The peak stayed at 1, so the two runs never overlapped.
            Assert.Equal(1, plugin.MostRunning);
        }
    }
}

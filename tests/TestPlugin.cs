using Torritix.Client.Framework.Common.Annotations;
using Torritix.GalveVex.Common;
using Torritix.GalveVex.Common.Utilities.BaseClasses;
using Torritix.GalveVex.DiagnosticResults;
using Torritix.GalveVex.Sdk.Common;

// Several tests swap process-wide state (standard error, the stand-ins' registry, power state and
// device file), so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Torritix.GalveVex.Common.Tests
{
    /// <summary>
    /// A plugin as a diagnostics plugin writes it: one fan diagnostic whose items echo the item ids
    /// and diagnostic type it was run with.
    /// </summary>
    [Plugin("2.1.0")]
    public class TestPlugin : BaseDiagnostic
    {
        public static readonly Guid PluginGuid = new("a3f1c9d2-6b7e-4d10-9e2f-3c4b5a697d81");

        public TestPlugin() : base(nameof(TestPlugin), PluginGuid)
        {
        }

        public List<string> ConnectedItemIds { get; } = new();

        public List<CommodityDataCommonFormat> Collected { get; } = new();

        public bool ProcessSupported { get; set; } = true;

        /// <summary>
        /// Where set, each run waits for it; Running counts the runs inside the method.
        /// </summary>
        public TaskCompletionSource Gate { get; set; }

        public int Running;

        public int MostRunning;

        public override List<string> GetItemIds(Guid datatypeId) => ConnectedItemIds;

        public override List<CommodityDataCommonFormat> CollectData(CancellationToken cancellationToken) => Collected;

        public override bool IsCommodityDiagnosticsSupported(int processId) => ProcessSupported;

        public List<(string itemId, bool isTesting, bool driverInstalled)> DeviceStatus(List<string> selected, IProgress<ProgressUpdate> progress,
            int appProcessId = 0, Guid deviceClass = default, bool checkDriver = false) =>
            GetDeviceStatus(FanDiagnosticResult.Id, selected, progress, "Fan test", "FanTest", appProcessId, deviceClass, checkDriver).ToList();

        [DiagnosticMethod]
        protected async Task<List<DiagnosticsDatatypeItem<FanDiagnosticResult>>> RunFanAsync(
            List<string> itemIds, FanDiagnosticArguments arguments, IProgress<ProgressUpdate> progress, CancellationToken cancellationToken)
        {
            MostRunning = Math.Max(MostRunning, Interlocked.Increment(ref Running));
            if (Gate != null)
            {
                await Gate.Task;
            }

            Interlocked.Decrement(ref Running);
            return itemIds.Select(id => new DiagnosticsDatatypeItem<FanDiagnosticResult>(
                new FanDiagnosticResult { ItemId = id, ResultKey = arguments.DiagnosticType.ToString() }, id, DateTimeOffset.UtcNow)).ToList();
        }
    }

    /// <summary>
    /// Records every progress update it is given.
    /// </summary>
    public class ProgressLog : IProgress<ProgressUpdate>
    {
        public List<ProgressUpdate> Updates { get; } = new();

        public void Report(ProgressUpdate value) => Updates.Add(value);
    }

    public static class LogCapture
    {
        /// <summary>
        /// Runs the action and returns the log lines it wrote to standard error.
        /// </summary>
        public static string Of(Action action)
        {
            var error = Console.Error;
            var log = new StringWriter();
            Console.SetError(log);
            try
            {
                action();
            }
            finally
            {
                Console.SetError(error);
            }

            return log.ToString();
        }
    }

    public class OtherArguments : IDiagnosticArguments
    {
        public Enum DiagnosticType => FanDiagnosticType.Quick;
    }
}

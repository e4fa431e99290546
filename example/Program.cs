// The library's example: a host's part for one fan diagnostic plugin. The host holds the plugin
// as IDiagnostic, prints its metadata and valid item ids, runs its diagnostic with a progress
// sink, and reads the results back.
using Google.Protobuf.WellKnownTypes;
using Torritix.Client.Framework.Common.Annotations;
using Torritix.Common.DiagWrapper.Helper;
using Torritix.GalveVex.Common;
using Torritix.GalveVex.Common.PluginInterfaces.Instrumentation;
using Torritix.GalveVex.Common.Utilities.BaseClasses;
using Torritix.GalveVex.Common.Utilities.Extensions;
using Torritix.GalveVex.Common.Utilities.Helpers;
using Torritix.GalveVex.DiagnosticResults;

// Only interface members are used, as a host would use them.
IDiagnostic plugin = new FanDiagnostic();
foreach (var metadata in plugin.GetDatatypeMetadata())
{
    Console.WriteLine($"Diagnostic {metadata.Name} {metadata.DatatypeId.Value} v{metadata.Version}, plugin {metadata.PluginId} v{metadata.PluginVersion}, "
        + $"types {string.Join(", ", metadata.GetSupportedDiagnosticTypes())}");
}

Console.WriteLine($"Valid item ids: {string.Join(", ", plugin.GetValidItemIds())}");

// Extended raises the wrapper's minimum speed from 500 to 1000 rpm, so FAN_1 at 600 rpm fails
// where Quick passes it.
var arguments = new FanDiagnosticArguments { DiagnosticType = FanDiagnosticType.Extended };
var results = await plugin.RunDiagnosticAsync(FanDiagnosticResult.Id, null, arguments, new ConsoleProgress(), CancellationToken.None);
foreach (var item in results)
{
    // Each item holds the message as bytes, read back here into a FanDiagnosticResult.
    Console.WriteLine($"Result: {item.Deserialize<FanDiagnosticResult>()}");
}

/// <summary>
/// Prints each progress update as it is reported.
/// </summary>
internal class ConsoleProgress : IProgress<ProgressUpdate>
{
    /// <summary>
    /// Fields never set print as empty text.
    /// </summary>
    public void Report(ProgressUpdate update) =>
        Console.WriteLine($"Progress: {update.DeviceId} {update.TestName} {update.OverallProgress}% {update.ResultKey} {update.ErrorCodeDescription}");
}

/// <summary>
/// The plugin: one diagnostic method, run through the fan wrapper.
/// </summary>
[Plugin("1.2.0")]
internal class FanDiagnostic : BaseDiagnostic
{
    private const string TestName = "Fan test";

    private const string TestKey = "FanTest";

    private static readonly Guid PluginGuid = new("0d4e7a52-9c3b-4f1e-b6a8-7e2c5d9f1b40");

    /// <summary>
    /// Shared by all items; FanDiagWrapper keeps only its last result, so each run is awaited
    /// before the next starts.
    /// </summary>
    private readonly BaseDiagWrapperHelper<FanDiagWrapper> _wrapper = new();

    public FanDiagnostic() : base(nameof(FanDiagnostic), PluginGuid)
    {
    }

    public override List<string> GetItemIds(Guid datatypeId) => _wrapper.GetValidItemIds();

    /// <summary>
    /// Uses each id as both the name and the device item id.
    /// </summary>
    public override List<CommodityDataCommonFormat> CollectData(CancellationToken cancellationToken) =>
        GetItemIds(FanDiagnosticResult.Id).Select(id => new CommodityDataCommonFormat { Name = id, DeviceItemId = id }).ToList();

    /// <summary>
    /// Tests the items one at a time and returns one result item per tested item.
    /// </summary>
    [DiagnosticMethod]
    private async Task<List<DiagnosticsDatatypeItem<FanDiagnosticResult>>> RunFanDiagnosticAsync(
        List<string> itemIds, FanDiagnosticArguments arguments, IProgress<ProgressUpdate> progress, CancellationToken cancellationToken)
    {
        var results = new List<DiagnosticsDatatypeItem<FanDiagnosticResult>>();
        // Extended gives test case 1; an Enum of another type throws InvalidCastException.
        var testCase = (int)(FanDiagnosticType)arguments.DiagnosticType;
        foreach (var (itemId, isTesting, _) in GetDeviceStatus(FanDiagnosticResult.Id, itemIds, progress, TestName, TestKey))
        {
            // Items not under test get a no-device update and no result.
            if (!isTesting)
            {
                SendNoDeviceProgressUpdate(progress, TestName, TestKey, itemId);
                continue;
            }

            // Progress is 100 because the update goes out only after the run.
            var update = new ProgressUpdate { StartTime = Timestamp.FromDateTimeOffset(DateTimeOffset.UtcNow), TestName = TestName, TestKey = TestKey, DeviceId = itemId, OverallProgress = 100 };
            // The token stops only a task that has not yet started; the returned status is dropped
            // here.
            await Task.Run(() => _wrapper.Run(testCase, itemId), cancellationToken);
            ProcessDiagnosticResult(testCase, _wrapper, update, cancellationToken);
            progress.Report(update);
            // Null becomes an empty string, so no null reaches the message's string fields.
            var result = new FanDiagnosticResult { ItemId = itemId, ResultKey = update.ResultKey, StatusCode = update.StatusCode ?? string.Empty, ErrorCodeDescription = update.ErrorCodeDescription ?? string.Empty };
            results.Add(new DiagnosticsDatatypeItem<FanDiagnosticResult>(result, itemId, DateTimeOffset.UtcNow));
        }

        return results;
    }
}

/// <summary>
/// The example's diagnostics wrapper: two fans, the second below its minimum speed.
/// </summary>
public class FanDiagWrapper
{
    /// <summary>
    /// FAN_0 passes every test case; FAN_1 passes all but Extended.
    /// </summary>
    private readonly Dictionary<string, int> _speedRpm = new() { ["FAN_0"] = 2400, ["FAN_1"] = 600 };

    /// <summary>
    /// Holds only the latest run; each RunTest replaces it.
    /// </summary>
    private Tuple<int, string, string, string, STATUSCODE> _lastResult;

    public string GetConfiguration() => string.Join("\n", _speedRpm.Keys.Select(id => $"FAN,{id},Cooling fan"));

    public STATUSCODE RunTest(int testCase, string itemId)
    {
        var minimumRpm = testCase == (int)FanDiagnosticType.Extended ? 1000 : 500;
        // An id not in the table throws KeyNotFoundException.
        var passed = _speedRpm[itemId] >= minimumRpm;
        // Example: Extended on FAN_1 stores FAN-0001, 600 rpm is below 1000 rpm, Failed; a pass
        // stores 0 and an empty text.
        _lastResult = Tuple.Create(testCase, itemId, passed ? "0" : "FAN-0001",
            passed ? string.Empty : $"{_speedRpm[itemId]} rpm is below {minimumRpm} rpm", passed ? STATUSCODE.Passed : STATUSCODE.Failed);
        return _lastResult.Item5;
    }

    /// <summary>
    /// One entry, the last result, which is null before any run.
    /// </summary>
    public List<Tuple<int, string, string, string, STATUSCODE>> GetResultList() => new() { _lastResult };
}

/*
 * Checks how ProgressUpdate messages are filled. TestPlugin's Send helpers build updates of fixed
 * result kinds, and HandleDiagnosticProgressUpdate folds a wrapper's CallbackData into an existing
 * update. ProcessDiagnosticResult copies a wrapper's result when its test case matches, or marks
 * the run aborted once the token is cancelled. ProgressLog keeps every update it is sent, and
 * StartTime is a Protobuf Timestamp.
 */
using Google.Protobuf.WellKnownTypes;
using Torritix.Common.DiagWrapper.Helper;
using Torritix.GalveVex.Common.Utilities.BaseClasses;
using Torritix.GalveVex.Common.Utilities.Helpers;
using Torritix.GalveVex.DiagnosticResults;

namespace Torritix.GalveVex.Common.Tests
{
    /// <summary>
    /// Progress updates, from the plugin's reports and from a wrapper's results.
    /// </summary>
    public class ProgressTests
    {
        /// <summary>
        /// The single result is a failure for test case 1 on FAN_0.
        /// </summary>
        private class OneResultWrapper : EmptyDiagWrapperHelper
        {
            public override List<DiagResultInfo> GetResultList() =>
                new() { new DiagResultInfo(1, "FAN_0", "FAN-0001", "600 rpm is too slow", STATUSCODE.Failed) };
        }

        [Fact]
        public void SendsTheUpdatesItIsAskedFor()
        {
            var plugin = new TestPlugin();
            var progress = new ProgressLog();

            // A custom update takes every value as given, and ResultKey is set from the result's
            // name.
            plugin.SendCustomProgressUpdate(progress, 40, 80, ResultType.Warning, "hot", "Fan test", "FanTest", "W1", "RE1", "FAN_0", false);
            plugin.SendNoDeviceProgressUpdate(progress, "Fan test", "FanTest");
            plugin.SendDeviceDriverErrorProgressUpdate(progress, "Fan test", "FanTest", 50, "FAN_1", "driver");
            plugin.SendNotSupportedProgressUpdate(progress, "Fan test", "FanTest", "not here", "NS1");
            // With null progress nothing is recorded and nothing is thrown, which is why only four
            // updates appear below.
            plugin.SendCustomProgressUpdate(null, 100, 100, ResultType.Passed, "", "Fan test", "FanTest", "", "", "FAN_0", true);

            // The fixed helpers set their own values. NoDevice sets 100/100, marks the run
            // complete and gives DeviceNotAvailable. A driver error keeps the given overall 50
            // with ResultKey Aborted. NotSupported leaves overall at 0. REKey is NotApplicable
            // unless one is passed in.
            Assert.Equal(new[]
            {
                (40, 80, ResultType.Warning, "Warning", "hot", "W1", "RE1", "FAN_0", false),
                (100, 100, ResultType.NoDevice, "NoDevice", "DeviceNotAvailable", null, "NotApplicable", null, true),
                (50, 100, ResultType.DeviceDriverIssue, "Aborted", "driver", null, "NotApplicable", "FAN_1", false),
                (0, 100, ResultType.NotSupported, "NotSupported", "not here", null, "NS1", null, false),
            }, progress.Updates.Select(u => (u.OverallProgress, u.Progress, u.Result, u.ResultKey, u.ErrorCodeDescription, u.StatusCode, u.REKey, u.DeviceId, u.IsDiagnosticCompleted)));
            Assert.All(progress.Updates, u => Assert.Equal(("Fan test", "FanTest"), (u.TestName, u.TestKey)));
            // Every helper stamps a StartTime.
            Assert.All(progress.Updates, u => Assert.NotNull(u.StartTime));
        }

        [Fact]
        public void WrapperCallbacksUpdateProgress()
        {
            var update = new ProgressUpdate { Result = ResultType.Running };

            // A progress message copies the name and key, puts ErrorCode into StatusCode and the
            // percentage into Progress, and leaves Result as Running.
            BaseDiagnostic.HandleDiagnosticProgressUpdate(new CallbackData
            {
                TestName = "Fan test", TestKey = "FanTest", ErrorCode = "0", MessageType = (int)MessageType.ePro, PercentageComplete = 30,
            }, update);
            Assert.Equal(("Fan test", "FanTest", "0", 30, ResultType.Running), (update.TestName, update.TestKey, update.StatusCode, update.Progress, update.Result));

            // An error message with a Failed status sets Result and ResultKey to Failed. Progress
            // stays at 30 even though this CallbackData leaves PercentageComplete at its default.
            BaseDiagnostic.HandleDiagnosticProgressUpdate(new CallbackData
            {
                ErrorCode = "FAN-0001", MessageType = (int)MessageType.eMsg, MessageSeverity = (int)MessageSeverity.eError, StatusCode = (int)STATUSCODE.Failed,
            }, update);
            Assert.Equal(("FAN-0001", 30, ResultType.Failed, "Failed"), (update.StatusCode, update.Progress, update.Result, update.ResultKey));
        }

        [Fact]
        public void WrapperResultOfTheTestIsCopied()
        {
            var plugin = new TestPlugin();
            // The start lies a second in the past, so Duration, measured up to the moment the
            // result is processed, is at least one second.
            var matching = new ProgressUpdate { StartTime = Timestamp.FromDateTimeOffset(DateTimeOffset.UtcNow.AddSeconds(-1)) };
            var other = new ProgressUpdate { StartTime = matching.StartTime, Result = ResultType.Running };

            // Test case 1 matches the wrapper's only result and case 2 does not.
            plugin.ProcessDiagnosticResult(1, new OneResultWrapper(), matching, CancellationToken.None);
            plugin.ProcessDiagnosticResult(2, new OneResultWrapper(), other, CancellationToken.None);

            Assert.Equal(("FAN-0001", "600 rpm is too slow", ResultType.Failed, "Failed", 100), (matching.StatusCode, matching.ErrorCodeDescription, matching.Result, matching.ResultKey, matching.Progress));
            Assert.True(matching.Duration.ToTimeSpan() >= TimeSpan.FromSeconds(1));
            // With no matching result, StatusCode stays null and Result is unchanged, though
            // Progress is still set to 100.
            Assert.Equal((null, ResultType.Running, 100), (other.StatusCode, other.Result, other.Progress));
        }

        [Fact]
        public void CancelledRunIsAborted()
        {
            var plugin = new TestPlugin();
            var built = false;
            // The Lazy records whether the wrapper was ever built.
            var lazy = new Lazy<IDiagWrapperHelper>(() =>
            {
                built = true;
                return new OneResultWrapper();
            });
            var start = Timestamp.FromDateTimeOffset(DateTimeOffset.UtcNow);
            var cancelled = new ProgressUpdate { StartTime = start };
            var plainCancelled = new ProgressUpdate { StartTime = start };
            var run = new ProgressUpdate { StartTime = start };

            // With the token already cancelled, the run is aborted without evaluating the Lazy.
            plugin.ProcessDiagnosticResult(1, lazy, cancelled, new CancellationToken(true));
            Assert.False(built);
            // A cancelled token also aborts a run whose wrapper is already built, and its Failed
            // result is not copied.
            plugin.ProcessDiagnosticResult(1, new OneResultWrapper(), plainCancelled, new CancellationToken(true));
            plugin.ProcessDiagnosticResult(1, lazy, run, CancellationToken.None);

            Assert.All(new[] { cancelled, plainCancelled }, u => Assert.Equal(("Test canceled", ResultType.Aborted, "Aborted", 100), (u.ErrorCodeDescription, u.Result, u.ResultKey, u.Progress)));
            Assert.True(built);
            // Without cancellation the Lazy is built and the wrapper's Failed result is copied.
            Assert.Equal((ResultType.Failed, "Failed", 100), (run.Result, run.ResultKey, run.Progress));
        }
    }
}

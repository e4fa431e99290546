// Stand-in for the platform's result and progress types (Torritix.GalveVex.DiagnosticResults) and
// power status (Torritix.GalveVex.TelemetryData), written from the library's calls.
using Google.Protobuf.WellKnownTypes;

namespace Torritix.GalveVex.DiagnosticResults
{
    public enum ResultType
    {
        Passed,
        Failed,
        Aborted,
        Pending,
        Running,
        Warning,
        NoDevice,
        LicenseAuthenticationFailed,
        UnknownError,
        TestNotStarted,
        InternalError,
        DeviceBusy,
        InsufficientPrivilege,
        NotSupported,
        CannotRun,
        BadParams,
        NoMedia,
        ExecFailed,
        ModuleFailedToStart,
        MaxTimeExceeded,
        ExitedAbnormally,
        IncorrectMedia,
        NoCable,
        NoConnection,
        DeviceNotTestable,
        DeviceDisabled,
        Misconfigured,
        DeviceTestingBlocked,
        NoDialtone,
        NoSignal,
        LowSignalStrength,
        Indeterminate,
        TestingHalted,
        DeviceAborted,
        TimedOut,
        DeviceDriverIssue,
    }

    /// <summary>
    /// One progress report of a running diagnostic.
    /// </summary>
    public class ProgressUpdate
    {
        public int OverallProgress { get; set; }

        public int Progress { get; set; }

        public Timestamp StartTime { get; set; }

        public Duration Duration { get; set; }

        public string ResultKey { get; set; }

        public ResultType Result { get; set; }

        public string ErrorCodeDescription { get; set; }

        public string TestName { get; set; }

        public string TestKey { get; set; }

        public string StatusCode { get; set; }

        public string REKey { get; set; }

        public string DeviceId { get; set; }

        public bool IsDiagnosticCompleted { get; set; }
    }
}

namespace Torritix.GalveVex.TelemetryData
{
    public enum PowerStatus
    {
        PluggedIn,
        Battery,
        Unknown,
    }
}

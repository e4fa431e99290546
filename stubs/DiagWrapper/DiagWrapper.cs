// Stand-in for the types of the native diagnostics wrapper (Torritix.Common.DiagWrapper.Helper),
// written from the library's calls. STATUSCODE has the names and numbers of ResultType.
namespace Torritix.Common.DiagWrapper.Helper
{
    public enum STATUSCODE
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

    public enum MessageType
    {
        ePro,
        eMsg,
    }

    public enum MessageSeverity
    {
        eInfo,
        eWarn,
        eError,
        eFatal,
        eCritical,
    }

    public enum COMMODITY_TYPE
    {
        UNKNOWN,
        FAN,
    }

    /// <summary>
    /// What a running wrapper test reports through its callback; the enum-valued members hold
    /// their numbers.
    /// </summary>
    public class CallbackData
    {
        public string TestName { get; set; }

        public string TestKey { get; set; }

        public string ErrorCode { get; set; }

        public int MessageType { get; set; }

        public int MessageSeverity { get; set; }

        public int PercentageComplete { get; set; }

        public int StatusCode { get; set; }
    }

    public delegate void RunTestCallback(CallbackData data);

    /// <summary>
    /// One diagnostic (sub-test) that the wrapper knows.
    /// </summary>
    public class DIAGNOSTIC_INFO
    {
        public string DiagTestKey { get; set; }
    }

    /// <summary>
    /// A sensor reading of the wrapper's telemetry.
    /// </summary>
    public class SensorData
    {
    }
}

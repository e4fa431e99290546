// Stand-in for the PInvoke.Kernel32 package's power status call, which no registry here serves:
// the AC line state is the stand-in's own, Unknown until a test or the example sets it.
namespace PInvoke
{
    public static partial class Kernel32
    {
        public enum ACLineStatus : byte
        {
            Offline = 0,
            Online = 1,
            Unknown = 255,
        }

        /// <summary>
        /// The AC line state that GetSystemPowerStatus reports.
        /// </summary>
        public static ACLineStatus StandInACLineStatus { get; set; } = ACLineStatus.Unknown;

        /// <summary>
        /// Filled by GetSystemPowerStatus.
        /// </summary>
        public class SystemPowerStatus
        {
            public ACLineStatus ACLineStatus;
        }

        public static bool GetSystemPowerStatus(SystemPowerStatus status)
        {
            status.ACLineStatus = StandInACLineStatus;
            return true;
        }
    }
}

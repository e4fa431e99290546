/*
 * Reports whether the machine runs on mains or battery power by querying the Windows power status,
 * with a static facade forwarding every call to one shared implementation instance.
 */
using PInvoke;
using Torritix.GalveVex.TelemetryData;
using Torritix.GalveVex.Sdk.Logger;

namespace Torritix.GalveVex.Common.Utilities.Helpers
{
    /// <summary>
    /// Helper to get the current power status.
    /// </summary>
    internal class PowerStatusHelperImplement : IPowerStatusHelper
    {
        public PowerStatus GetCurrentPowerStatus()
        {
            try
            {
                var status = new Kernel32.SystemPowerStatus();
                // A failed call or an Unknown line status yields Unknown; Online yields PluggedIn,
                // and any other status counts as Battery.
                return Kernel32.GetSystemPowerStatus(status) &&
                       status.ACLineStatus != Kernel32.ACLineStatus.Unknown
                    ? status.ACLineStatus == Kernel32.ACLineStatus.Online ? PowerStatus.PluggedIn : PowerStatus.Battery
                    : PowerStatus.Unknown;
            }
            catch (Exception)
            {
                return PowerStatus.Unknown;
            }
        }
    }

    public class PowerStatusHelper
    {
        private static IPowerStatusHelper _implement = new PowerStatusHelperImplement();

        public static PowerStatus GetCurrentPowerStatus() { return _implement.GetCurrentPowerStatus(); }
    }
}

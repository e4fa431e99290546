using Torritix.GalveVex.TelemetryData;

namespace Torritix.GalveVex.Common.Utilities.Helpers
{
    /// <summary>
    /// Tells the machine's current power source.
    /// </summary>
    public interface IPowerStatusHelper
    {
        PowerStatus GetCurrentPowerStatus();
    }
}

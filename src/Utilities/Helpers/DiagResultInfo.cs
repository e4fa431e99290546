/*
 * Immutable result row with value equality over its five positional fields.
 */
using Torritix.Common.DiagWrapper.Helper;

namespace Torritix.GalveVex.Common.Utilities.Helpers
{
    public record DiagResultInfo(
        int testId,
        string deviceId,
        string diagResultCode,
        string errorCodeDescription,
        STATUSCODE statusCode)
    {

    }
}

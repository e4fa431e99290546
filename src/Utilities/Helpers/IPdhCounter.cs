using System;

namespace Torritix.GalveVex.Common.Utilities.Helpers
{
    /// <summary>
    /// A counter of a PDH query; see <see cref="PdhCounter"/>.
    /// </summary>
    public interface IPdhCounter : IDisposable
    {
        T ReadValue<T>() where T : struct;
    }
}

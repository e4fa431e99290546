using System;

namespace Torritix.GalveVex.Common.Utilities.Helpers
{
    /// <summary>
    /// An open PDH query; see <see cref="PdhQuery"/>.
    /// </summary>
    public interface IPdhQuery : IDisposable
    {
        IPdhCounter CreateCounter(string category, string counterName, string? instName);

        void CollectData();

        string[] GetInstanceNames(string categoryName);
    }
}

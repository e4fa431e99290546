/*
 * Opens a PDH query on the local machine, adds counters by object, counter and instance name, and
 * reads them after CollectData. ReadValue converts to long, double or int and refuses other types.
 * Processor time needs two collections before it yields a value.
 */
using System.ComponentModel;
using Torritix.GalveVex.Common.Utilities.Helpers;

namespace Torritix.GalveVex.Common.Tests
{
    /// <summary>
    /// Performance counters through a PDH query.
    /// </summary>
    public class PdhTests
    {
        [Fact]
        public void ReadsAvailableMemoryAfterOneCollection()
        {
            using var query = PdhQuery.OpenQuery(null, 0);
            using var counter = query.CreateCounter("Memory", "Available Bytes", null);
            query.CollectData();

            // For this counter a single collection is enough to read a value.
            Assert.True(counter.ReadValue<long>() > 0);
            Assert.True(counter.ReadValue<double>() > 0);
            Assert.Throws<NotSupportedException>(() => counter.ReadValue<decimal>());
        }

        [Fact]
        public void ProcessorTimeNeedsTwoCollections()
        {
            using var query = PdhQuery.OpenQuery(null, 0);
            using var counter = query.CreateCounter("Processor", "% Processor Time", "_Total");
            query.CollectData();

            // One sample gives a rate counter nothing to compare against, so the read throws
            // InvalidValueException.
            Assert.Throws<PdhCounter.InvalidValueException>(() => counter.ReadValue<double>());

            // The pause puts measurable time between the two samples.
            Thread.Sleep(200);
            query.CollectData();
            Assert.InRange(counter.ReadValue<double>(), 0, 100);
            Assert.InRange(counter.ReadValue<int>(), 0, 100);
        }

        [Fact]
        public void UnknownCounterIsAnError()
        {
            using var query = PdhQuery.OpenQuery(null, 0);

            var error = Assert.Throws<Win32Exception>(() => query.CreateCounter("Memory", "Dirty Bytes", null));
            // The failed add surfaces as a Win32Exception, and PDH's native status is kept in
            // NativeErrorCode.
            Assert.Equal(unchecked((int)0xC0000BB9), error.NativeErrorCode);
        }
    }
}

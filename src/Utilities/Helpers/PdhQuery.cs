using Microsoft.Win32.SafeHandles;
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Torritix.GalveVex.Common.Utilities.Helpers
{
    /// <summary>
    /// Safe handle to wrap a PDH query handle. 
    /// An instance of this class can be created via <see cref="PdhQuery.OpenQuery" />, 
    /// and can then be disposed like a normal object.
    /// After a query is open, counter instances can be created via <see cref="PdhQuery.CreateCounter"/> to
    /// read performance counter values.
    /// 
    /// PDH is the Windows Performance Data Helper Library. 
    /// <see href="https://learn.microsoft.com/en-us/windows/win32/perfctrs/windows-2000-performance-data-helper"/>
    /// </summary>
    public class PdhQuery : SafeHandleZeroOrMinusOneIsInvalid, IPdhQuery
    {
        internal const string PdhDllPath = "pdh.dll";

        /// <summary>
        /// The constructor is private because the marshaller creates the instance when it fills the
        /// out parameter of PdhOpenQuery, and passing true makes the handle owned so that it is
        /// closed on release.
        /// </summary>
        private PdhQuery() : base(true)
        {
        }

        /// <inheritdoc />
        protected override bool ReleaseHandle()
        {
            // A nonzero status means the handle was not released; SafeHandle then treats the
            // release as failed.
            return PdhCloseQuery(handle) == 0;
        }

        /// <summary>
        /// Creates an instance of <see cref="PdhQuery"/> for use in creating PDH performance counters.         
        /// </summary>
        /// <param name="dataSource">If NULL, gets performance data from a real-time source. If logging file, must be logging file containing blg or csv log entries.</param>
        /// <param name="userData">User-defined value to associate with this query. If <see cref="IntPtr.Zero">nint.Zero</see> no value is associated with this query. Can be used to identify particular queries in callbacks.</param>
        /// <returns>The opened query.</returns>
        /// <exception cref="System.ComponentModel.Win32Exception"></exception>
        public static IPdhQuery OpenQuery(string? dataSource, nint userData)
        {
            // The out SafeHandle takes ownership of the handle as soon as the call returns, so a
            // query that is dropped still gets closed by its finalizer.
            var rc = PdhOpenQuery(dataSource, userData, out var query);

            if (rc != 0)
            {
                throw new System.ComponentModel.Win32Exception(rc, $"failed to open query via PdhOpenQuery()");
            }

            return query;
        }

        /// <summary>
        /// Creates a performance counter in the query.
        /// </summary>
        /// <param name="category">Specifies the performance object (category) name.</param>
        /// <param name="counterName">Specifies the counter name.</param>
        /// <param name="instName">Specifies the instance name.</param>
        /// <returns>The created counter.</returns>
        /// <exception cref="System.ComponentModel.Win32Exception"></exception>
        public IPdhCounter CreateCounter(string category, string counterName, string? instName)
        {
            // Given category "Process", instance "_Total" and counter "% User Time", the path is
            // \Process(_Total)\% User Time; a null instance gives empty parentheses, as in
            // \Memory()\Available Bytes.
            string path = $"\\{category}({instName})\\{counterName}";

            // The English counter API is used so that the same path works whatever the display
            // language of the system.
            var rc = PdhAddEnglishCounter(handle, path, IntPtr.Zero, out var counter);

            if (rc != 0)
            {
                throw new System.ComponentModel.Win32Exception(rc, $"failed on ${nameof(PdhAddEnglishCounter)} with path '{path}'");
            }

            // The path is stored only so that error messages from ReadValue can name the counter.
            counter._path = path;

            return counter;
        }

        /// <summary>
        /// Collects the current raw data value for all counters in a query.
        /// </summary>        
        /// <exception cref="System.ComponentModel.Win32Exception"></exception>
        public void CollectData()
        {
            var rc = PdhCollectQueryData(handle);

            if (rc != 0)
            {
                // Rate counters need two collections before they can produce a formatted value, so
                // the first read after a single collect can fail with an invalid-value status.
                throw new System.ComponentModel.Win32Exception(rc, $"failed on ${nameof(PdhCollectQueryData)}");
            }
        }

        /// <summary>
        /// Wrapper for <see cref="PerformanceCounterCategory.GetInstanceNames"/>.
        /// </summary>
        /// <param name="categoryName">see parameter for <see cref="PerformanceCounterCategory.GetInstanceNames"/>.</param>
        /// <returns></returns>
        /// <exception cref="InvalidOperationException"></exception>
        /// <exception cref="UnauthorizedAccessException"></exception>
        public string[] GetInstanceNames(string categoryName) => new PerformanceCounterCategory(categoryName).GetInstanceNames();

        /// <summary>
        /// DefaultDllImportSearchPaths restricts the pdh.dll lookup to System32, and the same
        /// restriction is applied to every import.
        /// </summary>
        [DllImport(PdhDllPath, EntryPoint = "PdhOpenQuery", CharSet = CharSet.Unicode)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        private static extern int PdhOpenQuery(string? dataSource, IntPtr userData, out PdhQuery query);

        /// <summary>
        /// PDH functions return their status directly, so callers check the return value rather
        /// than the last Win32 error.
        /// </summary>
        [DllImport(PdhDllPath, EntryPoint = "PdhCloseQuery", SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        private static extern int PdhCloseQuery(IntPtr handle);

        /// <summary>
        /// Adds the specified counter to the query using English counter names, regardless of the system's language.
        /// Use this function instead of PdhAddCounter
        /// if you want your code to work across all languages. 
        /// <seealso href="https://learn.microsoft.com/en-us/windows/win32/api/pdh/nf-pdh-pdhaddcountera#remarks"/>.
        /// </summary>
        /// <param name="query">Query returned by <see href="https://learn.microsoft.com/en-us/windows/win32/api/pdh/nf-pdh-pdhopenquerya"/>.</param>
        /// <param name="fullCounterPath">Pointer to a null-terminated string that contains a counter path that uses the object, counter, and instance names, for example, \Process(_Total)\% User Time.</param>
        /// <param name="userData">User data to associate with this counter. This value is returned when using callback functions. If <see cref="IntPtr.Zero">nint.Zero</see> no data will be associated with this counter.</param>
        /// <param name="counter">Contains the counter handle.</param>
        /// <returns></returns>
        [DllImport(PdhDllPath, EntryPoint = "PdhAddEnglishCounter", CharSet = CharSet.Unicode)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        private static extern int PdhAddEnglishCounter(IntPtr query, string fullCounterPath, IntPtr userData, out PdhCounter counter);

        [DllImport(PdhDllPath, EntryPoint = "PdhCollectQueryData", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        private static extern int PdhCollectQueryData(IntPtr query);
    }
}

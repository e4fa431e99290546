using Torritix.Common.DiagWrapper.Helper;
using Torritix.GalveVex.Sdk.Logger;
using Torritix.GalveVex.Metadata;

namespace Torritix.GalveVex.Common.Utilities.Helpers
{
    /// <summary>
    /// Sorts requested sub-tests into three groups: supported by this hardware, known overall but
    /// unsupported here, and unknown altogether.
    /// </summary>
    public class SubTestFilter
    {
        //This list is ready to provide to the diag wrapper, GetXInfo API
        public List<DIAGNOSTIC_INFO> SubTestsToRun { get; private set; } = new List<DIAGNOSTIC_INFO>();

        //This list is for use only within GalveVex, to help with constructing TH diagnostic_instance output
        public List<DIAGNOSTIC_INFO> SubTestsNotSupported { get; private set; } = new List<DIAGNOSTIC_INFO>();

        //This list is for use only within GalveVex, to help with constructing TH diagnostic_instance output
        public List<SubTestInfo> SubTestsNotApplicable { get; private set; } = new List<SubTestInfo>();

        /// <summary>
        /// Sub-tests and diagnostics match only when the keys are equal.
        /// </summary>
        private bool SubTestComparator(SubTestInfo left, DIAGNOSTIC_INFO right) => left.Key == right.DiagTestKey;

        public SubTestFilter(List<SubTestInfo> subTests, List<DIAGNOSTIC_INFO> hwSupported, List<DIAGNOSTIC_INFO> mainOverall)
        {
            // Both reference lists must be non-empty; otherwise a request could not be classified
            // against them.
            if (hwSupported == null || hwSupported.Count == 0)
            {
                throw new Exception("Bad hwSupported list");
            }
            if (mainOverall == null || mainOverall.Count == 0)
            {
                throw new Exception("Bad mainOverall list");
            }

            // An empty subTests list makes every hardware-supported diagnostic run; null runs
            // nothing.
            var subTestHelper = new TestFilterHelper<SubTestInfo, DIAGNOSTIC_INFO>(subTests, hwSupported, SubTestComparator);
            SubTestsToRun = subTestHelper.PassThrough;

            // Only requests that missed the hardware list are checked against the overall list.
            if (subTestHelper.Excluded.Count > 0)
            {
                var invalidMainOverallHelper = new TestFilterHelper<SubTestInfo, DIAGNOSTIC_INFO>(subTestHelper.Excluded, mainOverall, SubTestComparator);
                // Known in the overall list but absent from the hardware list, so the test is not
                // supported on this machine.
                SubTestsNotSupported = invalidMainOverallHelper.PassThrough;
                // Found in neither list, so the test does not apply at all.
                SubTestsNotApplicable = invalidMainOverallHelper.Excluded;
            }
        }
    }
}

/*
 * Checks how SubTestFilter splits requested sub-tests using two reference lists. The second
 * constructor argument is named hwSupported in its error message and the third mainOverall.
 * Together they decide which requested keys run, which are known but unsupported, and which are
 * unknown.
 */
using Torritix.Common.DiagWrapper.Helper;
using Torritix.GalveVex.Common.Utilities.Helpers;
using Torritix.GalveVex.Metadata;

namespace Torritix.GalveVex.Common.Tests
{
    /// <summary>
    /// Requested sub-tests sorted against what the hardware and the platform support.
    /// </summary>
    public class SubTestFilterTests
    {
        /// <summary>
        /// Only DiagTestKey is filled in; the other DIAGNOSTIC_INFO fields keep their defaults.
        /// </summary>
        private static List<DIAGNOSTIC_INFO> Diagnostics(params string[] keys) => keys.Select(k => new DIAGNOSTIC_INFO { DiagTestKey = k }).ToList();

        [Fact]
        public void SortsRequestedSubTests()
        {
            var requested = new[] { "Speed", "Noise", "Color" }.Select(k => new SubTestInfo { Key = k }).ToList();

            // Speed is in the second list, so it runs. Noise is only in the third list, so it is
            // not supported. Color is in neither list, so it is not applicable. Spin is not
            // requested and appears in no result.
            var filter = new SubTestFilter(requested, Diagnostics("Speed", "Spin"), Diagnostics("Speed", "Spin", "Noise"));

            Assert.Equal(new[] { "Speed" }, filter.SubTestsToRun.Select(d => d.DiagTestKey));
            Assert.Equal(new[] { "Noise" }, filter.SubTestsNotSupported.Select(d => d.DiagTestKey));
            Assert.Equal(new[] { "Color" }, filter.SubTestsNotApplicable.Select(s => s.Key));
        }

        [Fact]
        public void EmptyRequestRunsAllSupported()
        {
            // With nothing requested, every entry of the second list runs, even Spin, which the
            // third list lacks.
            var filter = new SubTestFilter(new List<SubTestInfo>(), Diagnostics("Speed", "Spin"), Diagnostics("Speed"));

            Assert.Equal(new[] { "Speed", "Spin" }, filter.SubTestsToRun.Select(d => d.DiagTestKey));
            Assert.Empty(filter.SubTestsNotSupported);
            Assert.Empty(filter.SubTestsNotApplicable);
        }

        [Fact]
        public void ReferenceListsMustNotBeEmpty()
        {
            // The exact messages are asserted: an empty second list fails first, and a null third
            // list fails second.
            Assert.Equal("Bad hwSupported list", Assert.Throws<Exception>(() => new SubTestFilter(new(), new(), Diagnostics("Speed"))).Message);
            Assert.Equal("Bad mainOverall list", Assert.Throws<Exception>(() => new SubTestFilter(new(), Diagnostics("Speed"), null)).Message);
        }
    }
}

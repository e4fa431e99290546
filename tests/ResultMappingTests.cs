/*
 * Checks that BaseDiagnostic's static helpers map result types and their string keys both ways,
 * with unknown input falling back to Aborted. It also checks that a list of sub-test result keys
 * reduces to one overall key plus a passed flag.
 */
using Torritix.GalveVex.Common.Utilities.BaseClasses;
using Torritix.GalveVex.DiagnosticResults;

namespace Torritix.GalveVex.Common.Tests
{
    /// <summary>
    /// Result keys and types, and the overall result of sub-tests.
    /// </summary>
    public class ResultMappingTests
    {
        [Fact]
        public void KeysAndTypesMapBothWays()
        {
            // DeviceDriverIssue is left out of the round trip, so its key is not required here to
            // match its enum name.
            foreach (var type in Enum.GetValues<ResultType>().Where(t => t != ResultType.DeviceDriverIssue))
            {
                Assert.Equal(type.ToString(), BaseDiagnostic.GetMappedResultKey(type));
                Assert.Equal(type, BaseDiagnostic.GetMappedResultType(type.ToString()));
            }

            Assert.Equal("Aborted", BaseDiagnostic.GetMappedResultKey((ResultType)99));
            // A lower-case "passed" does not match Passed, so it falls back to Aborted just as
            // empty and null keys do.
            Assert.All(new[] { "passed", "", null }, key => Assert.Equal(ResultType.Aborted, BaseDiagnostic.GetMappedResultType(key)));
        }

        [Fact]
        public void OverallResultTakesTheWorstKnownResult()
        {
            Assert.Null(BaseDiagnostic.EvaluateOverallResult(new List<string>()));
            Assert.Equal(Tuple.Create("Passed", true), BaseDiagnostic.EvaluateOverallResult(new List<string> { "Passed", "Passed" }));
            // Aborted outranks Failed, which outranks Passed; any result other than all Passed
            // makes the flag false.
            Assert.Equal(Tuple.Create("Aborted", false), BaseDiagnostic.EvaluateOverallResult(new List<string> { "Passed", "Failed", "Aborted" }));
            Assert.Equal(Tuple.Create("Failed", false), BaseDiagnostic.EvaluateOverallResult(new List<string> { "Passed", "Failed" }));
            // NoDevice is not reported under its own key; it lifts the overall result to Warning.
            Assert.Equal(Tuple.Create("Warning", false), BaseDiagnostic.EvaluateOverallResult(new List<string> { "Passed", "NoDevice" }));
        }
    }
}

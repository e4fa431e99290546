/*
 * BaseDiagWrapperHelper<T> drives a wrapper by looking up T's members at run time, so the wrappers
 * here are plain classes with no shared interface. FanWrapper supplies most members,
 * CallbackWrapper a RunTest that takes a callback, and ResultsFieldWrapper only a TestResults
 * field. When T lacks a member, the matching helper call throws NotImplementedException.
 */
using Torritix.Common.DiagWrapper.Helper;
using Torritix.GalveVex.Common.Utilities.Helpers;

namespace Torritix.GalveVex.Common.Tests
{
    /// <summary>
    /// A diagnostics wrapper driven by reflection.
    /// </summary>
    public class DiagWrapperHelperTests
    {
        public class FanWrapper
        {
            /// <summary>
            /// GetValidItemIds takes the second comma-separated field of each line as the item id
            /// and skips the line with no commas, giving FAN_0 and FAN_1.
            /// </summary>
            public string GetConfiguration() => "FAN,FAN_0,Cooling fan\nFAN,FAN_1,Case fan\nno item here";

            /// <summary>
            /// The tuple order (test case, item id, error code, description, status) matches
            /// DiagResultInfo's constructor arguments one for one.
            /// </summary>
            public List<Tuple<int, string, string, string, STATUSCODE>> GetResultList() =>
                new() { Tuple.Create(3, "FAN_1", "FAN-0001", "too slow", STATUSCODE.Failed) };

            public STATUSCODE RunTest(int testCase, string itemId) => itemId == "FAN_0" ? STATUSCODE.Passed : STATUSCODE.NoDevice;

            public List<int> GetSubTestIDs(string testCase, string itemId) => new() { 1, 2 };

            public Tuple<string, string, List<string>> RunSubTest(int testCase, string itemId, RunTestCallback callback)
            {
                // The callback runs before RunSubTest returns, so the caller's list already holds
                // the report afterwards.
                callback(new CallbackData { TestName = $"sub-test {testCase}" });
                return Tuple.Create(itemId, "Passed", new List<string>());
            }

            /// <summary>
            /// FanWrapper has both this method and a TestResults field, and GetResultsString
            /// returns the method's text.
            /// </summary>
            public string GetResults() => "results of the method";

            public string TestResults = "results of the field";
        }

        public class CallbackWrapper
        {
            public bool RunTest(int testCase, string itemId, RunTestCallback callback)
            {
                callback(new CallbackData { TestName = $"test {testCase}", PercentageComplete = 100 });
                return itemId == "FAN_0";
            }
        }

        public class ResultsFieldWrapper
        {
            /// <summary>
            /// With no GetResults method, GetResultsString falls back to this field.
            /// </summary>
            public string TestResults = "results of the field";
        }

        /// <summary>
        /// Every EmptyDiagWrapperHelper default is left in place, so GetResultList throws
        /// NotImplementedException.
        /// </summary>
        private class NoOverrides : EmptyDiagWrapperHelper
        {
        }

        [Fact]
        public void DrivesTheWrapperMembers()
        {
            IDiagWrapperHelper helper = new BaseDiagWrapperHelper<FanWrapper>();
            var reports = new List<CallbackData>();

            Assert.Equal(new[] { "FAN_0", "FAN_1" }, helper.GetValidItemIds());
            Assert.Equal(new[] { new DiagResultInfo(3, "FAN_1", "FAN-0001", "too slow", STATUSCODE.Failed) }, helper.GetResultList());
            Assert.Equal(STATUSCODE.Passed, helper.Run(1, "FAN_0"));
            Assert.Equal(new[] { 1, 2 }, helper.GetSubTestIDs("1", "FAN_0"));
            // reports.Add is passed as the RunTestCallback, so each report lands in the list.
            Assert.Equal("FAN_1", helper.RunSubTest(2, "FAN_1", reports.Add).Item1);
            Assert.Equal("sub-test 2", Assert.Single(reports).TestName);
            // The wrapper's bool result comes back through Run. Its report is reports[1] because
            // the sub-test report was added first.
            Assert.True(new BaseDiagWrapperHelper<CallbackWrapper>().Run(3, "FAN_0", reports.Add));
            Assert.Equal("test 3", reports[1].TestName);
            Assert.Equal("results of the method", helper.GetResultsString());
            Assert.Equal("results of the field", new BaseDiagWrapperHelper<ResultsFieldWrapper>().GetResultsString());
        }

        [Fact]
        public void MissingMembersAreNotImplemented()
        {
            // object has none of the wrapper members, so every call below lacks a target.
            IDiagWrapperHelper helper = new BaseDiagWrapperHelper<object>();

            Assert.Throws<NotImplementedException>(() => helper.GetValidItemIds());
            Assert.Throws<NotImplementedException>(() => helper.GetResultsString());
            Assert.Throws<NotImplementedException>(() => helper.Run(1, "FAN_0"));
            Assert.Throws<NotImplementedException>(() => helper.SetCancelFlag(true));
            Assert.Throws<NotImplementedException>(() => new NoOverrides().GetResultList());
        }
    }
}

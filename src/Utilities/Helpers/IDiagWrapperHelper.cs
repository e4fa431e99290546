/*
 * Declares the calls a diagnostic makes on its wrapper helper: listing items, test groups,
 * sub-tests and diagnostics, running a test case on one item with or without a progress callback,
 * setting a cancel flag, and reading results, device info and telemetry back.
 */
using Torritix.Common.DiagWrapper.Helper;
using System;
using System.Collections.Generic;

namespace Torritix.GalveVex.Common.Utilities.Helpers
{
    /// <summary>
    /// The calls that a diagnostic makes on its diagnostics wrapper.
    /// </summary>
    public interface IDiagWrapperHelper
    {
        List<DiagResultInfo> GetResultList();

        string GetResultsString();

        List<int> GetSubTestIDs(string testCase, string itemId);

        string GetTestCodeFromSubTest(int subTestId);

        List<string> GetTestGroupNames(string deviceId);

        string GetDeviceInfo();

        List<string> GetValidItemIds();

        List<SensorData> GetTelemetryData();

        bool Run(int testCase, string itemId, RunTestCallback RunTestcb);

        /// <summary>
        /// Unlike the callback overload, which gives a success flag, this one returns the run's
        /// status code.
        /// </summary>
        STATUSCODE Run(int testCase, string itemId);

        Tuple<string, string, List<string>> RunSubTest(int testCase, string itemId, RunTestCallback RunTestcb);

        void SetCancelFlag(bool flag);

        List<DIAGNOSTIC_INFO> GetDiagnostics(string diagType, COMMODITY_TYPE commodityType, string deviceId);
    }
}

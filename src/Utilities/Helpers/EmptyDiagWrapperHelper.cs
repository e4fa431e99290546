/*
 * Gives helper implementations a base in which every IDiagWrapperHelper member is virtual and
 * throws NotImplementedException. A derived class overrides only the operations it supports, and
 * any call it leaves alone fails with that exception. BaseDiagWrapperHelper gives the same signal
 * when a reflected member is missing.
 */
using Torritix.Common.DiagWrapper.Helper;
using System;
using System.Collections.Generic;

namespace Torritix.GalveVex.Common.Utilities.Helpers
{
    /// <summary>
    /// Abstract, so it can be used only through a subclass, even one that overrides nothing.
    /// </summary>
    public abstract class EmptyDiagWrapperHelper : IDiagWrapperHelper
    {
        #region Public methods

        /// <exception cref="System.NotImplementedException"></exception>
        public virtual List<DiagResultInfo> GetResultList()
        {
            // Callers of an operation that is not overridden get an exception, not an empty list
            // or null, so an unsupported call and an empty result stay distinct.
            throw new NotImplementedException();
        }

        /// <exception cref="System.NotImplementedException"></exception>
        public virtual string GetResultsString()
        {
            throw new NotImplementedException();
        }

        /// <exception cref="System.NotImplementedException"></exception>
        public virtual List<int> GetSubTestIDs(string test, string deviceId)
        {
            throw new NotImplementedException();
        }

        /// <exception cref="System.NotImplementedException"></exception>
        public virtual string GetTestCodeFromSubTest(int subTestId)
        {
            throw new NotImplementedException();
        }

        /// <exception cref="System.NotImplementedException"></exception>
        public virtual List<string> GetTestGroupNames(string deviceId)
        {
            throw new NotImplementedException();
        }

        /// <exception cref="System.NotImplementedException"></exception>
        public virtual string GetDeviceInfo()
        {
            throw new NotImplementedException();
        }

        /// <exception cref="System.NotImplementedException"></exception>
        public virtual List<string> GetValidItemIds()
        {
            throw new NotImplementedException();
        }

        /// <exception cref="System.NotImplementedException"></exception>
        public virtual List<SensorData> GetTelemetryData()
        {
            throw new NotImplementedException();
        }

        /// <exception cref="System.NotImplementedException"></exception>
        public virtual bool Run(int testCase, string devId, RunTestCallback RunTestcb)
        {
            // The two Run overloads throw independently, so overriding one leaves the other
            // unsupported.
            throw new NotImplementedException();
        }

        /// <exception cref="System.NotImplementedException"></exception>
        public virtual STATUSCODE Run(int testCase, string devId)
        {
            throw new NotImplementedException();
        }

        /// <exception cref="System.NotImplementedException"></exception>
        public virtual Tuple<string, string, List<string>> RunSubTest(int testCase, string itemId, RunTestCallback RunTestcb)
        {
            throw new NotImplementedException();
        }

        /// <exception cref="System.NotImplementedException"></exception>
        public virtual void SetCancelFlag(bool flag)
        {
            // This throws like the rest rather than doing nothing, so code that cancels a run must
            // handle NotImplementedException for helpers that do not override it.
            throw new NotImplementedException();
        }

        /// <exception cref="System.NotImplementedException"></exception>
        public virtual List<DIAGNOSTIC_INFO> GetDiagnostics(string diagType, COMMODITY_TYPE commodityType, string deviceId)
        {
            throw new NotImplementedException();
        }

        #endregion Public methods
    }
}

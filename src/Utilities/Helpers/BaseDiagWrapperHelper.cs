/*
 * Adapts any wrapper type with a parameterless constructor to IDiagWrapperHelper by reflection, so
 * the wrapper needs no shared interface. The constructor creates one wrapper instance and looks up
 * each expected public member by name, keeping null for any the type lacks. Each public method
 * checks its lookup and throws NotImplementedException when it is null. Otherwise it invokes the
 * member on that same instance and casts the returned object to the interface's type. Derived
 * classes can reassign the protected lookups or override the virtual methods to fit wrappers whose
 * members differ.
 */
using Torritix.Common.DiagWrapper.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace Torritix.GalveVex.Common.Utilities.Helpers
{
    public class BaseDiagWrapperHelper<DiagWrapperType> : IDiagWrapperHelper
        where DiagWrapperType : new()
    {
        #region Protected fields

        /// <summary>
        /// The single instance every reflected call runs on; the field initializer creates it
        /// before the constructor body reads its type.
        /// </summary>
        protected DiagWrapperType _wrapper = new();

        /// <summary>
        /// The protected lookups are not readonly, so a derived constructor, which runs after this
        /// one, can replace any of them; null marks the member as unsupported.
        /// </summary>
        protected MethodInfo _getConfiguration;

        protected MethodInfo _getDiagnostics;

        protected MethodInfo _runTest;

        protected MethodInfo _getSubTestIDs;

        protected MethodInfo _runSubTest;

        protected MethodInfo _getTestCodeFromSubTest;

        protected MethodInfo _getTestGroupNames;

        protected MethodInfo _getTelemetryData;

        #endregion Protected fields

        #region Private fields

        /// <summary>
        /// Private and readonly, so derived classes cannot redirect these lookups and must override
        /// the methods instead.
        /// </summary>
        private readonly MethodInfo _getResults;
        private readonly MethodInfo _getDeviceInfo;
        private readonly FieldInfo _testResults;
        private readonly MethodInfo _setCancelFlag;
        private readonly MethodInfo _getResultList;

        #endregion Private fields

        #region Public constructors

        public BaseDiagWrapperHelper()
        {
            // GetMethod and GetField by name find only public members, and GetMethod throws
            // AmbiguousMatchException when the wrapper has overloads of that name, so each name
            // must occur at most once.
            var t = _wrapper.GetType();
            _getConfiguration = t.GetMethod("GetConfiguration");
            _getResults = t.GetMethod("GetResults");
            _getDeviceInfo = t.GetMethod("GetDeviceInfo");
            _testResults = t.GetField("TestResults");
            // One RunTest lookup serves both Run overloads, so only the overload whose argument
            // count matches the found method can succeed; the other gets
            // TargetParameterCountException from Invoke.
            _runTest = t.GetMethod("RunTest");
            _setCancelFlag = t.GetMethod("SetCancelFlag");
            _getResultList = t.GetMethod("GetResultList");
            _getSubTestIDs = t.GetMethod("GetSubTestIDs");
            _runSubTest = t.GetMethod("RunSubTest");
            _getDiagnostics = t.GetMethod("GetDiagnostics");
            _getTestCodeFromSubTest = t.GetMethod("GetTestCodeFromSubTest");
            _getTestGroupNames = t.GetMethod("GetTestGroupNames");
            _getTelemetryData = t.GetMethod("GetTelemetryData");
        }

        #endregion Public constructors

        #region Public methods

        /// <exception cref="System.NotImplementedException"></exception>
        public virtual List<string> GetValidItemIds()
        {
            if (_getConfiguration is null)
            {
                throw new NotImplementedException();
            }

            // Since . skips newlines and the first .* is greedy, each line with at least two
            // commas yields one match, and its group is the field before the last comma: "a,b,c,d"
            // gives "c". A null from GetConfiguration makes Matches throw ArgumentNullException.
            var matches = new Regex(@".*,(.*),.*").Matches(_getConfiguration.Invoke(_wrapper, null) as string);

            // Lines with fewer than two commas add nothing, so an empty configuration gives an
            // empty list.
            return matches.Select(m => m.Groups[1]?.Value).ToList();
        }

        /// <exception cref="System.NotImplementedException"></exception>
        public virtual List<SensorData> GetTelemetryData()
        {
            if(_getTelemetryData is null)
            {
                throw new NotImplementedException();
            }

            // as yields null when the wrapper returns another type, so callers get null rather
            // than an InvalidCastException.
            return _getTelemetryData.Invoke(_wrapper, null) as List<SensorData>;
        }

        /// <exception cref="System.NotImplementedException"></exception>
        public virtual string GetResultsString()
        {
            // The GetResults method takes precedence; the public TestResults field is read only
            // when no such method exists.
            if (_getResults is not null)
            {
                return _getResults.Invoke(_wrapper, null) as string;
            }

            if (_testResults is not null)
            {
                return _testResults.GetValue(_wrapper) as string;
            }

            throw new NotImplementedException();
        }

        /// <exception cref="System.NotImplementedException"></exception>
        public virtual string GetDeviceInfo()
        {
            if (_getDeviceInfo is not null)
            {
                return _getDeviceInfo.Invoke(_wrapper, null) as string;
            }

            throw new NotImplementedException();
        }

        /// <exception cref="System.NotImplementedException"></exception>
        public virtual List<DiagResultInfo> GetResultList()
        {
            if (_getResultList is null)
            {
                throw new NotImplementedException();
            }

            // Tuple items map in order to testId, deviceId, diagResultCode, errorCodeDescription
            // and statusCode; a null or differently typed return gives null, not an empty list.
            return (_getResultList.Invoke(_wrapper, null) as List<Tuple<int, string, string, string, STATUSCODE>>)?.Select(
                info => new DiagResultInfo(info.Item1, info.Item2, info.Item3, info.Item4, info.Item5)).ToList();
        }

        /// <exception cref="System.NotImplementedException"></exception>
        public virtual STATUSCODE Run(int testCase, string itemId)
        {
            if (_runTest is null)
            {
                throw new NotImplementedException();
            }

            // Unboxing needs the wrapper's RunTest to return exactly STATUSCODE, and a null return
            // throws NullReferenceException; exceptions raised inside the wrapper surface as
            // TargetInvocationException.
            return (STATUSCODE)_runTest.Invoke(_wrapper, new object[] { testCase, itemId });
        }

        /// <exception cref="System.NotImplementedException"></exception>
        public virtual bool Run(int testCase, string itemId, RunTestCallback RunTestcb)
        {
            if (_runTest is null)
            {
                throw new NotImplementedException();
            }

            // The same RunTest method is called here as in the other overload, but its result is
            // unboxed as bool, and the callback is passed to the wrapper.
            return (bool)_runTest.Invoke(_wrapper, new object[] { testCase, itemId, RunTestcb });
        }

        /// <exception cref="System.NotImplementedException"></exception>
        public virtual void SetCancelFlag(bool flag)
        {
            if (_setCancelFlag is null)
            {
                throw new NotImplementedException();
            }

            _setCancelFlag.Invoke(_wrapper, new object[] { flag });
        }

        /// <exception cref="System.NotImplementedException"></exception>
        public List<string> GetTestGroupNames(string deviceId)
        {
            if (_getTestGroupNames is null)
            {
                throw new NotImplementedException();
            }

            // Unlike the as casts above, these direct casts throw InvalidCastException on a wrong
            // return type, while a null return passes through.
            return (List<string>)_getTestGroupNames.Invoke(_wrapper, new object[] { deviceId });
        }

        /// <exception cref="System.NotImplementedException"></exception>
        public virtual List<int> GetSubTestIDs(string testCase, string itemId)
        {
            if (_getSubTestIDs is null)
            {
                throw new NotImplementedException();
            }

            // testCase is a string here, unlike in Run, so the wrapper's GetSubTestIDs must take
            // two strings or Invoke throws ArgumentException.
            return (List<int>)_getSubTestIDs.Invoke(_wrapper, new object[] { testCase, itemId });
        }

        /// <exception cref="System.NotImplementedException"></exception>
        public virtual string GetTestCodeFromSubTest(int subTestId)
        {
            if (_getTestCodeFromSubTest is null)
            {
                throw new NotImplementedException();
            }

            return (string)_getTestCodeFromSubTest.Invoke(_wrapper, new object[] { subTestId });
        }

        /// <exception cref="System.NotImplementedException"></exception>
        public virtual Tuple<string, string, List<string>> RunSubTest(int testCase, string itemId, RunTestCallback RunTestcb)
        {
            if (_runSubTest is null)
            {
                throw new NotImplementedException();
            }

            // As in Run, the callback is forwarded, so RunSubTest on the wrapper has to take
            // three parameters in this order.
            return (Tuple<string, string, List<string>>)_runSubTest.Invoke(_wrapper, new object[] { testCase, itemId, RunTestcb });
        }

        /// <exception cref="System.NotImplementedException"></exception>
        public virtual List<DIAGNOSTIC_INFO> GetDiagnostics(string diagType, COMMODITY_TYPE commodityType, string deviceId)
        {
            if (_getDiagnostics is null)
            {
                throw new NotImplementedException();
            }

            // The boxed enum must match the wrapper's parameter type exactly.
            return (List<DIAGNOSTIC_INFO>)_getDiagnostics.Invoke(_wrapper, new object[] { diagType, commodityType, deviceId });
        }

        #endregion Public methods
    }
}

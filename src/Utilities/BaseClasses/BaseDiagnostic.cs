/*
 * Provides the base for diagnostic plugins. At construction it scans the concrete type for methods
 * marked with DiagnosticMethodAttribute, checks their return types and parameters by reflection,
 * and fills three maps keyed by yielded type or datatype GUID. RunDiagnosticAsync later finds a
 * method by GUID, runs one call at a time through a single async spin lock, supplies default
 * arguments, invokes the method and unwraps its awaited list. The other members are helpers that
 * derived diagnostics call from inside those methods: working out which requested items are
 * connected, checking device problem codes through SetupAPI and configuration-manager calls,
 * reporting ProgressUpdate records, and mapping between ResultType values and their string keys.
 */
namespace Torritix.GalveVex.Common.Utilities.BaseClasses
{
    using Torritix.Client.Framework.Agent;
    using Torritix.Client.Framework.Common;
    using Torritix.Client.Framework.Interfaces;
    using Torritix.Common.DiagWrapper.Helper;
    using Torritix.GalveVex.Common.PluginInterfaces;
    using Torritix.GalveVex.Common.PluginInterfaces.Instrumentation;
    using Torritix.GalveVex.Common.Utilities.Extensions;
    using Torritix.GalveVex.Common.Utilities.Helpers;
    using Torritix.GalveVex.Common.Utilities.WindowsPlatform;
    using Torritix.GalveVex.DiagnosticResults;
    using Torritix.GalveVex.Metadata;
    using Torritix.GalveVex.Sdk.Common;
    using Torritix.GalveVex.Sdk.Common.Identifiers;
    using Torritix.GalveVex.Sdk.Common.PluginInterfaces;
    using Torritix.GalveVex.Sdk.Common.Utilities.Concurrency;
    using Torritix.GalveVex.Sdk.Common.Utilities.Extensions;
    using Torritix.GalveVex.Sdk.Common.Utilities.Helpers;
    using Torritix.GalveVex.Sdk.Common.Utilities.Logging;
    using Torritix.GalveVex.Sdk.Exceptions;
    using Torritix.GalveVex.Sdk.Metadata;
    using Microsoft.Win32;
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;
    using Timestamp = Google.Protobuf.WellKnownTypes.Timestamp;

    /// <summary>
    ///  Diagnostic plugin base class, all Instrumentation plugin should derive from this class
    /// </summary>
    public abstract class BaseDiagnostic : DebugExProperty, IDiagnostic, IMetadataProducer<IDiagnosticDatatypeMetadata>
    {
        /// <summary>
        /// Diagnostic plugin log
        /// </summary>
        protected readonly IDtpLog _log;

        /// <summary>
        /// Mapping of diagnostic type to metadata
        /// </summary>
        private readonly Dictionary<Type, IDiagnosticDatatypeMetadata> _diagnosticMetadata;

        /// <summary>
        /// Mapping of diagnostic id to method to call
        /// </summary>
        private readonly Dictionary<Guid, MethodInfo> _methodMap;

        /// <summary>
        /// Mapping of diagnostic data type type id to diagnostic arguments
        /// </summary>
        private readonly Dictionary<Guid, Type> _diagnosticArguments;

        /// <summary>
        /// Async lock for methods in this diag that cannot run simultaneously
        /// </summary>
        private readonly AsyncSpinLock _spinLock;

        /// <summary>
        /// Guid of the plugin this instance of this diagnostic is for
        /// </summary>
        private readonly Guid _ownerPluginGuid;

        /// <summary>
        /// Read from AgentInstance.Current once, when the instance is created and before the
        /// constructor body runs; being readonly, it does not follow later changes to the current
        /// agent.
        /// </summary>
        protected readonly IAgent _agent = AgentInstance.Current;

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseDiagnostic"/> class.
        /// </summary>
        /// <param name="logId">The id associated with a given log.</param>
        protected BaseDiagnostic(string logId, Guid pluginGuid)
        {
            // The log is created first so that the registration loop below can report each
            // rejected method through it.
            _log = DtpLog.Create(logId);

            // Initialize the diagnostic metadata
            var type = this.GetType();
            // The owner GUID is stored before the loop because every registered metadata entry is
            // stamped with it.
            this._ownerPluginGuid = pluginGuid;
            // These three maps are filled together by RegisterDiagnosticMetadata, so one
            // diagnostic has one entry in each: metadata keyed by yielded type, and method and
            // argument type keyed by the datatype GUID.
            this._diagnosticMetadata = new Dictionary<Type, IDiagnosticDatatypeMetadata>();
            this._methodMap = new Dictionary<Guid, MethodInfo>();
            this._diagnosticArguments = new Dictionary<Guid, Type>();
            // Both public and non-public instance methods are scanned, so a diagnostic method may
            // be private; only methods carrying DiagnosticMethodAttribute are kept.
            var methods = type.GetMethods(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).Where(m => m.GetCustomAttributes()?.GetFirstOrNull<DiagnosticMethodAttribute>() != null);
            // The plugin version is read once from the type and stamped onto every metadata object
            // registered below.
            var diagnosticsPluginVersion = type.GetPluginAttribute().GetVersion();
            foreach (var diagnosticMethod in methods)
            {
                // Each candidate method is validated on its own; a DtpException or
                // NotImplementedException rejects only that method, which is logged and skipped,
                // while any other exception escapes the constructor.
                try
                {
                    // expectedYield is the T in Task<List<DiagnosticsDatatypeItem<T>>>; any other
                    // return shape rejects the method.
                    if (!ValidateDiagnosticReturnType(diagnosticMethod.ReturnType, out var expectedYield))
                    {
                        throw new DtpException($"Incorrect usage of {diagnosticMethod.ReturnType} on method {diagnosticMethod.Name}. "
                            + $"The method does not return a valid {typeof(List<>).Name} of {typeof(DatatypeItem<>).Name}.");
                    }

                    // The yielded type must provide metadata itself, because it is instantiated
                    // below only to read that metadata.
                    if (!expectedYield.GetInterfaces().Contains(typeof(IMetadataProvider<IDiagnosticDatatypeMetadata>)))
                    {
                        throw new DtpException($"Metadata is missing from the type {expectedYield.Name}");
                    }

                    // A wrong parameter count throws inside the validator, while wrong parameter
                    // types come back as names in missingParameters for this message.
                    if (!ValidateDiagnosticMethodArguments(diagnosticMethod.GetParameters(), out var missingParameters))
                    {
                        throw new DtpException($"Incorrect parameter list on method {diagnosticMethod.Name}. "
                            + $"The method does not have parameter {string.Join(", ", missingParameters)}");
                    }

                    // Activator.CreateInstance needs a public parameterless constructor on the
                    // yielded type; without one it throws MissingMethodException, which the filter
                    // below does not catch.
                    var metadata = ((IMetadataProvider<IDiagnosticDatatypeMetadata>)Activator.CreateInstance(expectedYield)).Metadata;
                    // A second method yielding the same type is rejected, and the first
                    // registration is kept.
                    if (this._diagnosticMetadata.ContainsKey(expectedYield))
                    {
                        throw new DtpException($"There are multiple metadata definitions for diagnostic '{expectedYield.Name}'...");
                    }

                    // The datatype GUID becomes the key that RunDiagnosticAsync and
                    // IsSupportedDiagnosticType use to find this diagnostic.
                    Guid diagnosticId = metadata.DatatypeId.Value;
                    // The two duplicate checks on the GUID catch two different yielded types whose
                    // metadata share one datatype id.
                    if (this._methodMap.ContainsKey(diagnosticId))
                    {
                        throw new DtpException($"There are multiple diagnostic methods defined for diagnostic '{expectedYield.Name}'...");
                    }

                    if (this._diagnosticArguments.ContainsKey(diagnosticId))
                    {
                        throw new DtpException($"There are multiple diagnostic arguments defined for diagnostic '{expectedYield.Name}'...");
                    }

                    // Plugin id and version are set before Validate so that validation sees a
                    // complete metadata object.
                    metadata.PluginId = this._ownerPluginGuid;
                    metadata.PluginVersion = diagnosticsPluginVersion;
                    metadata.Validate();

                    // Only after every check passes does the method become callable and its
                    // metadata visible through GetDatatypeMetadata.
                    this.RegisterDiagnosticMetadata(expectedYield, metadata, diagnosticMethod);
                }
                catch (Exception e) when (e is DtpException || e is NotImplementedException)
                {
                    // Logging and continuing means a bad method drops out of the routing tables
                    // without failing construction of the whole diagnostic.
                    this._log?.Error($"{type.Name}: Error building metadata and routing information: {e.Message}");
                }
            }

            // When no method registered, the lock stays null; RunDiagnosticAsync throws on the
            // failed method lookup before it reaches the lock, so that path never touches it.
            if (this._methodMap.Any())
            {
                // Only create a spin lock if metadata exists for methods in this diagnostic
                this._spinLock = new AsyncSpinLock(_log);
            }
        }

        /// <summary>
        /// Supplies the connected item ids for a datatype; the GUID-based GetDeviceStatus overload
        /// uses this list as its set of connected items.
        /// </summary>
        public abstract List<string> GetItemIds(Guid DatatypeId);

        #region HelperMethods
        /// <summary>
        /// Returns true when the upper-cased manufacturer string starts with either of the two
        /// listed prefixes; a null manufacturer (missing key, missing or non-string value, or any
        /// exception while reading) gives false.
        /// </summary>
        public static bool IsTorritixPlatform()
        {
            String oemName = GetManufacturer();
            return oemName != null && (oemName.ToUpper().StartsWith("TORRITIX") || oemName.ToUpper().StartsWith("CYBEREL"));
        }

        public static string GetManufacturer()
        {
            // Any failure while opening or reading the key is swallowed and reported as null, so
            // callers see "unknown" rather than an exception.
            try
            {
                using (var openRegKey = RegistryHelper.OpenRegistryKeyFromFullName("HKEY_LOCAL_MACHINE\\SYSTEM\\CurrentControlSet\\Control\\SystemInformation"))
                {
                    if (openRegKey is null)
                    {
                        // A missing key is treated the same as a missing value.
                        return null;
                    }

                    // The as cast turns a value of any non-string registry type into null instead
                    // of throwing.
                    return openRegKey.GetValue("SystemManufacturer") as string;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
        #endregion

        // Method to get DatatypeMetadata
        public IEnumerable<IDiagnosticDatatypeMetadata> GetDatatypeMetadata()
        {
            // Returns the dictionary's live Values view rather than a copy, so it reflects the
            // entries registered by the constructor.
            return this._diagnosticMetadata.Values;
        }

        public virtual List<CommodityDataCommonFormat> CollectData(CancellationToken cancellationToken)
        {
            // The default reports no data, so GetValidItemIds returns an empty list unless a
            // derived class overrides this.
            return new List<CommodityDataCommonFormat>();
        }

        public virtual List<Enum> GetSupportedDiagnosticTypes(string itemId)
        {
            // Takes the first metadata entry whose PluginId equals the owner GUID; the constructor
            // stamps that id on every entry it registers, so any of them qualifies. Returns null
            // when nothing matches or when the supported scripts are null.
            return this._diagnosticMetadata.Values.FirstOrDefault(kvp => kvp.PluginId == this._ownerPluginGuid)?.GetSupportedScripts()?.Select(script => script.Argument.DiagnosticType)?.ToList();
        }

        /// <summary>
        /// Only devices flagged IsTestable are kept, and each one contributes its DeviceItemId.
        /// </summary>
        public virtual List<string> GetValidItemIds(CancellationToken token = default(CancellationToken))
            => this.CollectData(token).Where(device => device.IsTestable).Select(c => c.DeviceItemId).ToList();

        public virtual bool IsSupportedDiagnosticType(Guid diagnosticId, string itemId, Enum diagnosticType)
        {
            // Determine supported types.
            if (string.IsNullOrWhiteSpace(itemId))
            {
                // A whitespace-only item id also raises ArgumentNullException here, not only a
                // null one.
                throw new ArgumentNullException(nameof(itemId));
            }

            // Find and validate intended diagnostic metadata.
            DatatypeId diagnosticIdAsDatatypeId = new DatatypeId(diagnosticId);
            // The lookup compares DatatypeId values, so an id that is unknown to this instance
            // falls through to the exception below.
            var diagnosticMetadata = this._diagnosticMetadata.Values.FirstOrDefault(m => m.DatatypeId == diagnosticIdAsDatatypeId);
            if (diagnosticMetadata == null)
            {
                throw new ArgumentException($"Unknown diagnostic {diagnosticId}");
            }

            // Validate diagnostic type.
            if (!Enum.IsDefined(diagnosticMetadata.DiagnosticTypeType, diagnosticType))
            {
                throw new ArgumentException($"{diagnosticMetadata.DiagnosticTypeType.Name} does not contain a value {diagnosticType}");
            }

            // Validate diagnostic type supported.
            if (!diagnosticMetadata.GetSupportedDiagnosticTypes().Contains(diagnosticType))
            {
                // Every check fails by throwing, so true is the only value this method returns;
                // callers must treat an exception as "not supported".
                throw new ArgumentException($"{DiagnosticTypeNameResolver.GetName(diagnosticId)} does not support diagnostic type {diagnosticType}");
            }

            return true;
        }

        /// <summary>
        /// The default accepts every process, so the not-supported branch in GetDeviceStatus runs
        /// only when a derived class overrides this.
        /// </summary>
        public virtual bool IsCommodityDiagnosticsSupported(int ProcessID) => true;

        /// <summary>
        ///     Run the given diagnostic.
        /// </summary>
        /// <returns>List of results as a <see cref="List{IDatatypeItem}"/>.</returns>
        public async Task<List<IDiagnosticsDatatypeItem>> RunDiagnosticAsync(Guid diagnosticId, List<string> itemIDs, IDiagnosticArguments arguments, IProgress<ProgressUpdate> progress, CancellationToken cancellationToken)
        {
            // Blank ids are dropped and a null list becomes empty; the diagnostic method receives
            // this filtered list, not the caller's.
            itemIDs = itemIDs?.Where(id => !string.IsNullOrWhiteSpace(id)).ToList() ?? new List<string>();
            // The GUID must have been registered by the constructor; otherwise the error names the
            // requested items, when there are any, to help trace the caller.
            if (!this._methodMap.TryGetValue(diagnosticId, out MethodInfo method))
            {
                var itemInfo = itemIDs.Any() ? $", item ID '{String.Join(',', itemIDs)}'" : string.Empty;
                throw new DtpException($"{nameof(this.RunDiagnosticAsync)}: No method available for provided diagnostic ID '{diagnosticId}'{itemInfo} in {this.GetType()}.");
            }

            // All diagnostics on one instance share this lock, so runs are serialized. The wait
            // never times out, but the cancellation token can abandon it, and disposing the handle
            // at the end of the block releases the lock.
            using (var _ = await this._spinLock.SpinAsync(Timeout.InfiniteTimeSpan, cancellationToken))
            {
                // Set the arguments if we have the correct type
                Type diagnosticArgsType = this._diagnosticArguments[diagnosticId];
                // When the metadata declares no argument type, the caller's arguments pass through
                // unchecked, and they may be null.
                if (diagnosticArgsType != null)
                {
                    // The comparison is for the exact type, so an instance of a class derived from
                    // the declared argument type is rejected.
                    if (arguments != null && arguments.GetType() != diagnosticArgsType)
                    {
                        throw new ArgumentException($"{nameof(RunDiagnosticAsync)}: The arguments provided are not of type {this._diagnosticArguments[diagnosticId]}");
                    }

                    // If none is provided, use the default
                    if (arguments == null)
                    {
                        // The default arguments come from the argument type's public parameterless
                        // constructor; if that constructor is missing, GetConstructor returns null
                        // and the call fails.
                        arguments = (IDiagnosticArguments)diagnosticArgsType.GetConstructor(Type.EmptyTypes).Invoke(null);
                    }
                }

                // arguments can still be null here when no argument type is declared, which is why
                // the null-conditional is used.
                this._log.Info($"{nameof(this.RunDiagnosticAsync)} for diagnostic result {diagnosticId} with diagnostic type {arguments?.DiagnosticType}{(itemIDs.Any() ? $" on item id \"{string.Join(',', itemIDs)}\"" : string.Empty)}");

                try
                {
                    // Registered methods always have four parameters, so a null arguments is passed
                    // as the second one.
                    var awaitable = method.Invoke(this, new object[] { itemIDs, arguments, progress, cancellationToken });

                    // A registered method that returns a null Task makes the run return null
                    // rather than an empty list.
                    if (awaitable == null)
                    {
                        return null;
                    }

                    // get a dynamic awaiter type from the async method invoke for return type of IEnumerable<IDiagnosticsDatatypeItem>
                    var list = await (dynamic)awaitable;

                    // OfType keeps only elements that implement IDiagnosticsDatatypeItem and drops
                    // nulls, and a result that is not enumerable becomes null.
                    var outputList = (list as System.Collections.IEnumerable)?.OfType<IDiagnosticsDatatypeItem>()?.ToList();
                    if (outputList == null)
                    {
                        var message = $"{nameof(this.RunDiagnosticAsync)}: {this.GetType()}.{method.Name} " +
                                $"is returning a result which cannot be converted " +
                                $"to {typeof(List<IDatatypeItem>)}.";

                        this._log?.Error(message);
                        // This DtpException is caught by the general handler below, which logs it
                        // a second time and rethrows it.
                        throw new DtpException(message);
                    }

                    return outputList;
                }
                catch (TargetInvocationException ex)
                {
                    this._log?.Error($"{nameof(this.RunDiagnosticAsync)}: {ex.Message}");
                    // Rethrowing the inner exception through ExceptionDispatchInfo gives callers
                    // the diagnostic's own exception type with its original stack trace.
                    ExceptionDispatchInfo.Capture(ex.InnerException).Throw();

                    throw; // Unreachable, but required by the compiler
                }
                catch (Exception ex)
                {
                    this._log?.Error($"{nameof(this.RunDiagnosticAsync)}: {ex.Message}");
                    throw;
                }
            }
        }

        public virtual string GetPnpDeviceId(string itemId)
        {
            // Returns the text after the first underscore. For "USB_ABC", IndexOf is 3, so
            // Substring(4, 7 - 3 - 1 = 3) gives "ABC"; without an underscore IndexOf is -1, start
            // becomes 0 and the whole id comes back.
            return itemId.Substring(itemId.IndexOf("_", StringComparison.OrdinalIgnoreCase) + 1, itemId.Length - itemId.IndexOf("_", StringComparison.OrdinalIgnoreCase) - 1);
        }

        /// <summary>
        /// Copies a native callback record into an existing ProgressUpdate. Name, key and error
        /// code are always copied; the message type then decides whether percentage or result
        /// fields change, and any other message type changes nothing more.
        /// </summary>
        public static void HandleDiagnosticProgressUpdate(CallbackData cbd, ProgressUpdate progressData)
        {
            // The callback's ErrorCode becomes StatusCode here, while the callback's StatusCode
            // becomes the Result further down.
            progressData.TestName = cbd.TestName;
            progressData.StatusCode = cbd.ErrorCode;
            progressData.TestKey = cbd.TestKey;
            switch (cbd.MessageType)
            {
                case (int)MessageType.ePro:
                    // Progress update MessageType
                    progressData.Progress = cbd.PercentageComplete;
                    break;

                case (int)MessageType.eMsg:
                    // Message MessageType
                    string messageSeverity;

                    switch (cbd.MessageSeverity)
                    {
                        case (int)MessageSeverity.eInfo:
                            messageSeverity = "Information";
                            break;

                        case (int)MessageSeverity.eWarn:
                            messageSeverity = "Warning";
                            break;

                        case (int)MessageSeverity.eError:
                            messageSeverity = "Error";
                            break;

                        case (int)MessageSeverity.eFatal:
                            messageSeverity = "Fatal";
                            break;

                        case (int)MessageSeverity.eCritical:
                            messageSeverity = "Critical";
                            break;

                        default:
                            messageSeverity = "Invalid";
                            break;
                    }

                    // The numeric status is cast straight to ResultType, so an undefined number
                    // gives an unnamed enum value, and GetMappedResultKey maps that to "Aborted".
                    progressData.Result = (ResultType)cbd.StatusCode;
                    progressData.ResultKey = BaseDiagnostic.GetMappedResultKey(progressData.Result);

                    break;
            }
        }

        /// <summary>
        /// Resolves which items a test should run on, and reports why nothing can run. Checks go in
        /// order: driver, process support, no devices, then selection. The returned sequence is
        /// deferred, so DeviceDriverErrorCheck runs each time it is enumerated, and an early exit
        /// returns an empty sequence after sending progress.
        /// </summary>
        protected IEnumerable<(string itemId, bool isTesting, bool driverInstalled)> GetDeviceStatus(
            List<string> connectedItemIDs, 
            List<string>? selectedItemIDs, 
            IProgress<ProgressUpdate> progress, 
            string testName, 
            string testKey, 
            int appProcessId = 0, 
            Guid deviceClass = default,
            bool checkDriver = false)
        {
            // A null selection is treated as empty
            selectedItemIDs = selectedItemIDs ?? new List<string>();

            // Empty ids are removed so a list holding only "" counts as no selection.
            selectedItemIDs = selectedItemIDs.Where(itemId => !string.IsNullOrEmpty(itemId)).ToList();

            // We can do the driver check first.
            if(checkDriver)
            {
                // This check runs before anything else, so a driver problem is reported even when
                // no device is connected.
                if (TorritixInsDriverCheck())
                {
                    // The error is tagged with the first selected id, or the first connected one
                    // when nothing is selected; both can be null.
                    SendDeviceDriverErrorProgressUpdate(progress, testName, testKey, 100, selectedItemIDs?.FirstOrDefault() ?? connectedItemIDs.FirstOrDefault(), "Torritix Instrumentation Device driver error");
                    return Enumerable.Empty<(string, bool, bool)>();
                }
            }

            // A zero process id skips this check entirely.
            if (appProcessId != 0 && !IsCommodityDiagnosticsSupported(appProcessId))
            {
                if (!selectedItemIDs.Any())
                {
                    // With no selection a single completed CannotRun update is sent, tagged with
                    // the first connected item.
                    SendCustomProgressUpdate(
                        progress,
                        100,
                        100,
                        ResultType.CannotRun,
                        "NotSupported",
                        testName,
                        testKey,
                        string.Empty,
                        "NotApplicable",
                        connectedItemIDs.FirstOrDefault(),
                        true);
                }
                else
                {
                    // Each selected item gets its own CannotRun update, and integer division
                    // spreads the overall progress: for 3 items this sends 33, 66 and 100, and
                    // only the last has diagCompleted set to true.
                    int counter = 1;
                    int totalCount = selectedItemIDs.Count();
                    foreach (var itemId in selectedItemIDs)
                    {
                        SendCustomProgressUpdate(
                            progress,
                            (counter * 100) / totalCount,
                            100,
                            ResultType.CannotRun,
                            "NotSupported",
                            testName,
                            testKey,
                            string.Empty,
                            "NotApplicable",
                            deviceId: itemId,
                            counter == totalCount
                            );
                        counter++;
                    }
                }
                return Enumerable.Empty<(string itemId, bool isTesting, bool driverInstalled)>();
            }

            // If there are no connected devices or selected items, return none
            if (!connectedItemIDs.Any() && !selectedItemIDs.Any())
            {
                // The no-device update with default arguments reports 100% and completed.
                this.SendNoDeviceProgressUpdate(progress, testName, testKey);
                return Enumerable.Empty<(string itemId, bool isTesting, bool driverInstalled)>();
            }

            if (selectedItemIDs.Any())
            {
                // Matching ignores case, and an empty connected list gives no matches without
                // running Intersect.
                IEnumerable<string> matchingItemIDs = connectedItemIDs.Any() ? connectedItemIDs.Intersect(selectedItemIDs, StringComparer.OrdinalIgnoreCase) : Enumerable.Empty<string>();
                // Items that are selected but not connected stay in the result with isTesting
                // false, unless none of them match, in which case the whole call reports "no
                // device".
                if (!matchingItemIDs.Any())
                {
                    // None of the targeted selectedItemIDs were found, return none
                    int count = 1;
                    foreach (var itemId in selectedItemIDs)
                    {
                        // Progress here is spread the same way as above: 2 missing items report
                        // 50, then 100, and only the 100 update is marked completed.
                        this.SendNoDeviceProgressUpdate(progress, testName, testKey, itemId, (count * 100) / selectedItemIDs.Count);
                        count++;
                    }
                    
                    // When items do match, each selected item is returned with a case-insensitive
                    // connection flag; driverInstalled is true unless a non-default deviceClass is
                    // given and DeviceDriverErrorCheck finds a problem code.
                    return Enumerable.Empty<(string itemId, bool isTesting,  bool driverInstalled)>();
                }

                // Otherwise return a list of matching and not matching itemIDs with their state
                return selectedItemIDs.Select(itemId => (itemId, matchingItemIDs.Contains(itemId, StringComparer.OrdinalIgnoreCase), deviceClass != default ? !this.DeviceDriverErrorCheck(deviceClass, itemId) : true));
            }

            // If the user did not provide any itemId, assume all found items
            return connectedItemIDs.Select(itemId => (itemId, true, deviceClass != default ? !this.DeviceDriverErrorCheck(deviceClass, itemId) : true));
        }

        /// <summary>
        /// Same resolution as the overload above, with the connected list taken from GetItemIds for
        /// the given diagnostic.
        /// </summary>
        protected IEnumerable<(string itemId, bool isTesting, bool driverInstalled)> GetDeviceStatus(
            Guid diagnosticId,
            List<string> itemIDs, 
            IProgress<ProgressUpdate> progress, 
            string testName,
            string testKey,
            int appProcessId = 0,
            Guid deviceClass = default,
            bool checkDriver = false)
        {
            return this.GetDeviceStatus(
                this.GetItemIds(diagnosticId), 
                itemIDs, 
                progress, 
                testName, 
                testKey, 
                appProcessId, 
                deviceClass,
                checkDriver);
        }

        /// <summary>
        /// Check if any of the given devices is available
        /// </summary>
        /// <param name="validItemIDs">List containing the list of selected itemIDs</param>
        /// <param name="itemId">DeviceItemId</param>
        /// <returns><see cref="true"/> if the device id is found otherwise <see cref="false"/></returns>
        public bool IsAnyDeviceAvailable(List<string> validItemIDs, string itemId)
        {
            // If there was no itemId specified, only return true if there is items available
            if (string.IsNullOrWhiteSpace(itemId) || validItemIDs == null)
            {
                // With no item id, the answer is whether the list is non-empty; a null list gives
                // null > 0, which is false.
                return validItemIDs?.Count > 0;
            }

            // With an item id, the match is exact but ignores case.
            return validItemIDs.Contains(itemId, StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Get Device node status, driver error or otherwise
        /// </summary>
        /// <param name="classGuid">ClassGuid</param>
        /// <param name="itemId">deviceId</param>
        /// <returns>true or false</returns>
        public bool DeviceDriverErrorCheck(Guid classGuid, string? itemId)
        {
            // Enumerates the present devices of a setup class, reads one device property as text,
            // and for each device whose text contains the item id after its first underscore, asks
            // the configuration manager for that device's problem code. Any non-zero problem code
            // on any matching device makes the result true.
            try
            {
                // Once set, the flag stays true for the rest of the loop, so one faulty match is
                // enough even if later matches are fine.
                bool isDriverError = false; // Default
                // Enumeration index, advanced by the post-increment in the loop condition, so the
                // first device read is index 0.
                UInt32 i = 0u;
                WindowsNativeConstants.SP_DEVINFO_DATA devInfo = new WindowsNativeConstants.SP_DEVINFO_DATA();
                // SetupAPI requires cbSize to equal the structure size before SP_DEVINFO_DATA is
                // passed to it.
                devInfo.cbSize = (UInt32)Marshal.SizeOf(devInfo);
                WindowsNativeConstants.DEVPROPKEY devProp = new WindowsNativeConstants.DEVPROPKEY();
                // The fmtid and pid together form the property key whose value is read into the
                // deviceId buffer.
                devProp.fmtid = new Guid("78c34fc8-104a-4aca-9ea4-524d52996e57");
                devProp.pid = 256;
                WindowsNativeConstants.DEVPROPTYPE devPropType = WindowsNativeConstants.DEVPROPTYPE.DEVPROP_TYPE_EMPTY;
                byte[] deviceId = new byte[WindowsNativeConstants.BUFFER_SIZE];
                UInt32 retPropSize = 0;
                uint devNodeStatus = 0;
                uint devProblemCode = 0;

                // DIGCF_PRESENT limits the list to devices currently present in the class.
                var hDevInfo = WindowsNativeMethods.SetupDiGetClassDevs(ref classGuid, null, IntPtr.Zero, WindowsNativeConstants.DiGetClassFlags.DIGCF_PRESENT);

                if (hDevInfo != WindowsNativeConstants.INVALID_HANDLE_VALUE)
                {
                    // The loop ends when SetupDiEnumDeviceInfo returns false, which happens once
                    // the index passes the last device.
                    while (WindowsNativeMethods.SetupDiEnumDeviceInfo(hDevInfo, i++, ref devInfo))
                    {
                        // A failure to read the property on any device aborts the whole check with
                        // an exception rather than skipping that device.
                        if (WindowsNativeMethods.SetupDiGetDeviceProperty(hDevInfo, ref devInfo, 
                            ref devProp, ref devPropType, deviceId, WindowsNativeConstants.BUFFER_SIZE, ref retPropSize, 0))
                        {
                            // The property buffer is read as UTF-16, up to the size the call
                            // returned, so no text of a longer id read before stays behind it.
                            string deviceIdString = Encoding.Unicode.GetString(deviceId, 0, (int)retPropSize);
                            // The item id is trimmed after its first underscore: "PCI_VEN1" gives
                            // "VEN1", while "0" has none, so start is 0 and all of "0" is kept. A
                            // null itemId gives a null trim, so nothing matches and the result is
                            // false.
                            int startPos = itemId == null ? 1 : itemId.IndexOf("_") + 1;
                            string trimmedDeviceId = itemId?.Substring(startPos, itemId.Length - startPos);
                            // A substring match that ignores case is used, so the trimmed id only
                            // has to appear somewhere in the property text.
                            if (!String.IsNullOrEmpty(trimmedDeviceId) && deviceIdString.Contains(trimmedDeviceId, StringComparison.OrdinalIgnoreCase))
                            {
                                // devProblemCode is only meaningful when the status call itself
                                // succeeds; its own failure is treated as an error, not as a
                                // driver problem.
                                if (WindowsNativeMethods.CM_Get_DevNode_Status(ref devNodeStatus, ref devProblemCode, devInfo.DevInst, 0) == WindowsNativeConstants.CR_SUCCESS)
                                {
                                    // The problem code is compared against CR_SUCCESS, so any
                                    // non-zero code counts as a driver error.
                                    if(devProblemCode != WindowsNativeConstants.CR_SUCCESS)
                                    {
                                        isDriverError = true;
                                        this._log?.Error($"{nameof(this.DeviceDriverErrorCheck)} devProblemCode error code: {devProblemCode}");
                                    }
                                }
                                else
                                {
                                    var dataErrorMsg = $"{nameof(this.DeviceDriverErrorCheck)}: CM_Get_DevNode_Status() failed.";
                                    this._log?.Error(dataErrorMsg);
                                    // The device info list is destroyed before throwing, because
                                    // the throw skips the destroy call after the loop.
                                    WindowsNativeMethods.SetupDiDestroyDeviceInfoList(hDevInfo);
                                    throw new Exception(dataErrorMsg);
                                }
                            }
                        }
                        else
                        {
                            var dataErrorMsg = $"{nameof(this.DeviceDriverErrorCheck)}: SetupDiGetDeviceProperty() failed.";
                            this._log?.Error(dataErrorMsg);
                            WindowsNativeMethods.SetupDiDestroyDeviceInfoList(hDevInfo);
                            throw new Exception(dataErrorMsg);
                        }
                    }
                }
                else
                {
                    // No list was created when the handle is invalid, so there is nothing to
                    // destroy before throwing.
                    var dataErrorMsg = $"{nameof(this.DeviceDriverErrorCheck)}: SetupDiGetClassDev() is returning INVALID_HANDLE_VALUE.";
                    this._log?.Error(dataErrorMsg);
                    throw new Exception(dataErrorMsg);
                }
                // The info list is released here, or before each throw inside the loop above.
                WindowsNativeMethods.SetupDiDestroyDeviceInfoList(hDevInfo);
                // The list is released before returning, on the path where enumeration ended
                // normally.
                return isDriverError;
            }
            catch (Exception ex)
            {
                // Every failure, including those thrown above, is logged again here and rethrown
                // with its stack unchanged, so callers such as GetDeviceStatus see the exception.
                this._log?.Error($"{nameof(this.DeviceDriverErrorCheck)}: {ex.Message}");
                throw;
            }
        }

        public bool TorritixInsDriverCheck()
        {
            Guid classGuid = new Guid("e1c7dabe-63de-4630-a4de-a4adc0503be3");
            string itemId = "0";
            // Passing "0" means the class's devices are matched on any property text that contains
            // the character "0"; true means a matching device reported a problem code.
            return DeviceDriverErrorCheck(classGuid, itemId);
        }

        /// <summary>
        /// Builds a fully specified progress record stamped with the current UTC time, and derives
        /// ResultKey from result so the two fields agree.
        /// </summary>
        public void SendCustomProgressUpdate(IProgress<ProgressUpdate>? progressUpdate, int overallProgress, int progress, ResultType result, 
            string errorDesc, string testName, string testKey, string statusCode, string rulesEngineKey, string deviceId, bool diagCompleted)
        {
            if (progressUpdate != null)
            {
                progressUpdate.Report(new ProgressUpdate
                {
                    OverallProgress = overallProgress,
                    Progress = progress,
                    StartTime = Timestamp.FromDateTimeOffset(DateTimeOffset.UtcNow),
                    ResultKey = GetMappedResultKey(result),
                    Result = result,
                    ErrorCodeDescription = errorDesc,
                    TestName = testName,
                    TestKey = testKey,
                    StatusCode = statusCode,
                    REKey = rulesEngineKey,
                    DeviceId = deviceId,
                    IsDiagnosticCompleted = diagCompleted
                });
            }
            // The log line is written even when no progress sink was given.
            this._log.Info($"Execution of {testName} : {overallProgress}% done with result {result.ToString()}");
        }

        /// <summary>
        /// Send progress update when the device is not available
        /// </summary>
        /// <param name="progress">Progress object to update</param>
        /// <param name="itemId">The itemId being tested</param>
        /// <param name="overallProgress">The progress to render</param>
        public void SendNoDeviceProgressUpdate(IProgress<ProgressUpdate>? progress, string testName, string testKey, string? itemId = null, int overallProgress = -1)
        {
            // overallProgress -1 means "not given": it reports 100 and completed. Any other value
            // is reported as is and counts as completed only when it is exactly 100, so 50 is left
            // open.
            if (progress != null)
            {
                progress?.Report(new ProgressUpdate
                {
                    OverallProgress = overallProgress == -1 ? 100 : overallProgress,
                    Progress = 100,
                    StartTime = Timestamp.FromDateTimeOffset(DateTimeOffset.UtcNow),
                    ResultKey = GetMappedResultKey(ResultType.NoDevice),
                    Result = ResultType.NoDevice,
                    ErrorCodeDescription = "DeviceNotAvailable",
                    DeviceId = itemId,
                    TestName = testName,
                    TestKey = testKey,
                    REKey = "NotApplicable",
                    IsDiagnosticCompleted = overallProgress == -1 || overallProgress == 100,
                });
            }

            // The log text includes the item id and the progress only when they were supplied.
            this._log.Info($"No device found {(itemId != null ? "for ItemId: " + itemId : string.Empty)} {(overallProgress != -1 ? $"OverallProgress: {overallProgress}" : string.Empty)}.");
        }

        /// <summary>
        /// Send progress update when the device driver has issues
        /// </summary>
        /// <param name="progress">Progress object to update</param>
        public void SendDeviceDriverErrorProgressUpdate(IProgress<ProgressUpdate>? progress, string testName, string testKey, int overallProgress, string? deviceId, string? errorDesc = null)
        {
            // Marks the diagnostic completed once overallProgress reaches 100 or more; unlike the
            // other senders, it writes nothing to the log.
            if (progress != null)
            {
                //For multiple devices, device driver error, given the device id(s) to the UI.
                progress?.Report(new ProgressUpdate
                {
                    OverallProgress = overallProgress,
                    Progress = 100,
                    DeviceId = deviceId,
                    StartTime = Timestamp.FromDateTimeOffset(DateTimeOffset.UtcNow),
                    ResultKey = GetMappedResultKey(ResultType.DeviceDriverIssue),
                    Result = ResultType.DeviceDriverIssue,
                    ErrorCodeDescription = errorDesc,
                    TestName = testName,
                    TestKey = testKey,
                    REKey = "NotApplicable",
                    IsDiagnosticCompleted = overallProgress >= 100,
                });
            }
        }

        /// <summary>
        /// Reports overall progress 0 and leaves the diagnostic open, and the given status code
        /// goes into REKey rather than StatusCode.
        /// </summary>
        public void SendNotSupportedProgressUpdate(IProgress<ProgressUpdate>? progress, string testName, string testKey, string errorDescription, string statusCode)
        {
            if (progress != null)
            {
                progress?.Report(new ProgressUpdate
                {
                    OverallProgress = 0,
                    Progress = 100,
                    StartTime = Timestamp.FromDateTimeOffset(DateTimeOffset.UtcNow),
                    ResultKey = GetMappedResultKey(ResultType.NotSupported),
                    Result = ResultType.NotSupported,
                    ErrorCodeDescription = errorDescription,
                    TestName = testName,
                    TestKey = testKey,
                    REKey = statusCode,
                    IsDiagnosticCompleted = false,
                });
            }
        }

        /// <summary>
        /// Turns a ResultType into its key string, which is the enum member's name for every case
        /// listed. Any value not listed, including cast numbers with no name, maps to "Aborted".
        /// </summary>
        public static string GetMappedResultKey(ResultType resultType)
        {
            string resultKey;
            switch (resultType)
            {
                case ResultType.Passed:
                    resultKey = "Passed";
                    break;
                case ResultType.Failed:
                    resultKey = "Failed";
                    break;
                case ResultType.Aborted:
                    resultKey = "Aborted";
                    break;
                case ResultType.Pending:
                    resultKey = "Pending";
                    break;
                case ResultType.Running:
                    resultKey = "Running";
                    break;
                case ResultType.Warning:
                    resultKey = "Warning";
                    break;
                case ResultType.NoDevice:
                    resultKey = "NoDevice";
                    break;
                case ResultType.LicenseAuthenticationFailed:
                    resultKey = "LicenseAuthenticationFailed";
                    break;
                case ResultType.UnknownError:
                    resultKey = "UnknownError";
                    break;
                case ResultType.TestNotStarted:
                    resultKey = "TestNotStarted";
                    break;
                case ResultType.InternalError:
                    resultKey = "InternalError";
                    break;
                case ResultType.DeviceBusy:
                    resultKey = "DeviceBusy";
                    break;
                case ResultType.InsufficientPrivilege:
                    resultKey = "InsufficientPrivilege";
                    break;
                case ResultType.NotSupported:
                    resultKey = "NotSupported";
                    break;
                case ResultType.CannotRun:
                    resultKey = "CannotRun";
                    break;
                case ResultType.BadParams:
                    resultKey = "BadParams";
                    break;
                case ResultType.NoMedia:
                    resultKey = "NoMedia";
                    break;
                case ResultType.ExecFailed:
                    resultKey = "ExecFailed";
                    break;
                case ResultType.ModuleFailedToStart:
                    resultKey = "ModuleFailedToStart";
                    break;
                case ResultType.MaxTimeExceeded:
                    resultKey = "MaxTimeExceeded";
                    break;
                case ResultType.ExitedAbnormally:
                    resultKey = "ExitedAbnormally";
                    break;
                case ResultType.IncorrectMedia:
                    resultKey = "IncorrectMedia";
                    break;
                case ResultType.NoCable:
                    resultKey = "NoCable";
                    break;
                case ResultType.NoConnection:
                    resultKey = "NoConnection";
                    break;
                case ResultType.DeviceNotTestable:
                    resultKey = "DeviceNotTestable";
                    break;
                case ResultType.DeviceDisabled:
                    resultKey = "DeviceDisabled";
                    break;
                case ResultType.Misconfigured:
                    resultKey = "Misconfigured";
                    break;
                case ResultType.DeviceTestingBlocked:
                    resultKey = "DeviceTestingBlocked";
                    break;
                case ResultType.NoDialtone:
                    resultKey = "NoDialtone";
                    break;
                case ResultType.NoSignal:
                    resultKey = "NoSignal";
                    break;
                case ResultType.LowSignalStrength:
                    resultKey = "LowSignalStrength";
                    break;
                case ResultType.Indeterminate:
                    resultKey = "Indeterminate";
                    break;
                case ResultType.TestingHalted:
                    resultKey = "TestingHalted";
                    break;
                case ResultType.DeviceAborted:
                    resultKey = "DeviceAborted";
                    break;
                case ResultType.TimedOut:
                    resultKey = "TimedOut";
                    break;
                default:
                    // Unlisted values fall back to the same key as ResultType.Aborted, so the two
                    // cannot be told apart by key.
                    resultKey = "Aborted";
                    break;
            }
            return resultKey;
        }

        /// <summary>
        /// The inverse of GetMappedResultKey for the listed keys; matching is exact and
        /// case-sensitive, so "passed" or a null string falls to the default.
        /// </summary>
        public static ResultType GetMappedResultType(string result)
        {
            ResultType resultType;
            switch (result)
            {
                case "Passed":
                    resultType = ResultType.Passed;
                    break;
                case "Failed":
                    resultType = ResultType.Failed;
                    break;
                case "Aborted":
                    resultType = ResultType.Aborted;
                    break;
                case "Pending":
                    resultType = ResultType.Pending;
                    break;
                case "Running":
                    resultType = ResultType.Running;
                    break;
                case "Warning":
                    resultType = ResultType.Warning;
                    break;
                case "NoDevice":
                    resultType = ResultType.NoDevice;
                    break;
                case "LicenseAuthenticationFailed":
                    resultType = ResultType.LicenseAuthenticationFailed;
                    break;
                case "UnknownError":
                    resultType = ResultType.UnknownError;
                    break;
                case "TestNotStarted":
                    resultType = ResultType.TestNotStarted;
                    break;
                case "InternalError":
                    resultType = ResultType.InternalError;
                    break;
                case "DeviceBusy":
                    resultType = ResultType.DeviceBusy;
                    break;
                case "InsufficientPrivilege":
                    resultType = ResultType.InsufficientPrivilege;
                    break;
                case "NotSupported":
                    resultType = ResultType.NotSupported;
                    break;
                case "CannotRun":
                    resultType = ResultType.CannotRun;
                    break;
                case "BadParams":
                    resultType = ResultType.BadParams;
                    break;
                case "NoMedia":
                    resultType = ResultType.NoMedia;
                    break;
                case "ExecFailed":
                    resultType = ResultType.ExecFailed;
                    break;
                case "ModuleFailedToStart":
                    resultType = ResultType.ModuleFailedToStart;
                    break;
                case "MaxTimeExceeded":
                    resultType = ResultType.MaxTimeExceeded;
                    break;
                case "ExitedAbnormally":
                    resultType = ResultType.ExitedAbnormally;
                    break;
                case "IncorrectMedia":
                    resultType = ResultType.IncorrectMedia;
                    break;
                case "NoCable":
                    resultType = ResultType.NoCable;
                    break;
                case "NoConnection":
                    resultType = ResultType.NoConnection;
                    break;
                case "DeviceNotTestable":
                    resultType = ResultType.DeviceNotTestable;
                    break;
                case "DeviceDisabled":
                    resultType = ResultType.DeviceDisabled;
                    break;
                case "Misconfigured":
                    resultType = ResultType.Misconfigured;
                    break;
                case "DeviceTestingBlocked":
                    resultType = ResultType.DeviceTestingBlocked;
                    break;
                case "NoDialtone":
                    resultType = ResultType.NoDialtone;
                    break;
                case "NoSignal":
                    resultType = ResultType.NoSignal;
                    break;
                case "LowSignalStrength":
                    resultType = ResultType.LowSignalStrength;
                    break;
                case "Indeterminate":
                    resultType = ResultType.Indeterminate;
                    break;
                case "TestingHalted":
                    resultType = ResultType.TestingHalted;
                    break;
                case "DeviceAborted":
                    resultType = ResultType.DeviceAborted;
                    break;
                case "TimedOut":
                    resultType = ResultType.TimedOut;
                    break;
                default:
                    // The fallback makes an unknown key indistinguishable from a real "Aborted".
                    resultType = ResultType.Aborted;
                    break;
            }
            return resultType;
        }

        /// <summary>
        /// Reduces a list of subtest keys to one key plus an all-passed flag. A null list throws
        /// from the Count access.
        /// </summary>
        public static Tuple<string, bool>? EvaluateOverallResult(List<string> subtestResults)
        {
            // An empty list returns null, so no subtests is not read as a pass.
            if (subtestResults.Count == 0)
            {
                return null;
            }

            // Passed is checked first on its own; the entries after it set the precedence for a
            // mixed result, in the order they are enumerated here.
            var resultPrecedence = new Dictionary<ResultType, List<string>>{
                { ResultType.Passed,  new List<string>{ GetMappedResultKey(ResultType.Passed) } },
                { ResultType.Aborted, new List<string>{ GetMappedResultKey(ResultType.Aborted) } },
                { ResultType.Failed,  new List<string>{ GetMappedResultKey(ResultType.Failed) } },
            };

            var passedResult = resultPrecedence[ResultType.Passed];
            // Every entry must be exactly "Passed" (case-sensitive) for the true flag; for example
            // ["Passed", "Passed"] gives ("Passed", true).
            if (subtestResults.All(x => passedResult.Contains(x)))
            {
                return new Tuple<string, bool>(GetMappedResultKey(ResultType.Passed), true);
            }

            // Skip(1) drops Passed, leaving Aborted and then Failed, so ["Passed", "Failed",
            // "Aborted"] gives ("Aborted", false) because Aborted is found first.
            foreach (var resultType in resultPrecedence.Keys.Skip(1))
            {
                if (subtestResults.Any(x => resultPrecedence[resultType].Contains(x)))
                {
                    // Any key that is neither Aborted nor Failed, such as ["Passed", "Warning"],
                    // skips both checks and ends in ("Warning", false).
                    return new Tuple<string, bool>(GetMappedResultKey(resultType), false);
                }
            }

            // Never got a result that we knew how to process
            return new Tuple<string, bool>(GetMappedResultKey(ResultType.Warning), false);
        }

        /// <summary>
        /// Completes progressData from a diag-wrapper run. The Lazy wrapper is only created when
        /// the run was not cancelled, so a cancelled run never builds it.
        /// </summary>
        public void ProcessDiagnosticResult(int diagnosticType, Lazy<IDiagWrapperHelper> diagWrapper, ProgressUpdate progressData, CancellationToken cancellationToken)
        {
            // Cancellation takes priority over whatever result the wrapper holds.
            if (cancellationToken.IsCancellationRequested)
            {
                // Test-requested cancellation
                progressData.ErrorCodeDescription = "Test canceled";
                progressData.Result = ResultType.Aborted;
                progressData.ResultKey = "Aborted";
            }
            else
            {
                // Only the first entry of the result list is read.
                var results = diagWrapper.Value.GetResultList();
                // When the first result belongs to a different test id, the result fields are left
                // as they were, and only duration and progress are updated below.
                if (diagnosticType == results[0].testId)
                {
                    progressData.StatusCode = results[0].diagResultCode;
                    progressData.ErrorCodeDescription = results[0].errorCodeDescription;
                    progressData.Result = (ResultType)results[0].statusCode;
                    progressData.ResultKey = GetMappedResultKey(progressData.Result);
                }
            }

            // Duration is the Timestamp difference from StartTime, so StartTime must be set before
            // this call; both the cancelled and completed paths get it.
            progressData.Duration = Timestamp.FromDateTimeOffset(DateTimeOffset.UtcNow) - progressData.StartTime;
            // Progress is set to 100 whether the run finished, was cancelled or did not match.
            progressData.Progress = 100;
        }

        /// <summary>
        /// Function that maps to the Diag Wrapper
        /// </summary>
        /// <param name="diagnosticType"></param>
        /// <param name="diagWrapper"></param>
        /// <param name="progressData"></param>
        /// <param name="cancellationToken"></param>
        public void ProcessDiagnosticResult(int diagnosticType, IDiagWrapperHelper diagWrapper, ProgressUpdate progressData, CancellationToken cancellationToken)
        {
            // Same steps as the Lazy overload, for a wrapper that the caller has already created.
            if (cancellationToken.IsCancellationRequested)
            {
                // Test-requested cancellation
                progressData.ErrorCodeDescription = "Test canceled";
                progressData.Result = ResultType.Aborted;
                progressData.ResultKey = "Aborted";
            }
            else
            {
                // Only the first entry is read, and it is applied only when its testId matches
                // diagnosticType.
                var results = diagWrapper.GetResultList();
                if (diagnosticType == results[0].testId)
                {
                    progressData.StatusCode = results[0].diagResultCode;
                    progressData.ErrorCodeDescription = results[0].errorCodeDescription;
                    progressData.Result = (ResultType)results[0].statusCode;
                    progressData.ResultKey = GetMappedResultKey(progressData.Result);
                }
            }

            // As in the other overload, StartTime must already be set for this duration to make
            // sense.
            progressData.Duration = Timestamp.FromDateTimeOffset(DateTimeOffset.UtcNow) - progressData.StartTime;
            progressData.Progress = 100;
        }

        // Overridable method that is called OnStart
        public virtual void OnStart() { }

        // Overridable method that is called OnStop
        public virtual void OnStop() { }

        /// <summary>
        /// Attribute to mark methods as diagnostic methods for this command host
        /// </summary>
        [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = false)]
        protected sealed class DiagnosticMethodAttribute : Attribute
        {
        }

        /// <summary>
        /// Validate if the diagnostic method returns a valid type
        /// </summary>
        /// <param name="returnType">Method return type</param>
        /// <param name="diagnostic">Diagnostic type contained in List</param>
        /// <returns>true if this is a valid return type</returns>
        private static bool ValidateDiagnosticReturnType(Type returnType, out Type diagnostic)
        {
            // diagnostic is null on every false return.
            diagnostic = null;

            // Make sure this method returns a Task
            if (!returnType.IsGenericType || returnType.GetGenericTypeDefinition() != typeof(Task<>))
            {
                // Only Task<T> is accepted; a plain Task, a ValueTask or a synchronous return
                // fails here.
                return false;
            }

            // Make sure the next enclosed type is a list
            var listTaskType = returnType.GetGenericArguments()?.FirstOrDefault();
            // The Task must wrap exactly List<>, so a return type like IEnumerable or another
            // collection is rejected.
            if (listTaskType == null || !listTaskType.IsGenericType || listTaskType.GetGenericTypeDefinition() != typeof(List<>))
            {
                return false;
            }

            // Make sure that the list is of a data type
            var listType = listTaskType.GetGenericArguments()?.FirstOrDefault();

            // Check if it is a dirivitive of the diagnostics datatype item?
            if (listType == null || !listType.IsGenericType || listType.GetGenericTypeDefinition() != typeof(DiagnosticsDatatypeItem<>))
            {
                // The list elements must be exactly the generic DiagnosticsDatatypeItem<>; a class
                // derived from it is rejected.
                return false;
            }

            // For Task<List<DiagnosticsDatatypeItem<Foo>>> this yields Foo, which the constructor
            // instantiates to read metadata.
            diagnostic = listType.GetGenericArguments()?.FirstOrDefault();
            return true;
        }

        /// <summary>
        /// Validate that the parameters for the diagnostic method match what we expect
        /// </summary>
        /// <param name="parameters">The parameter list to validate</param>
        /// <param name="missingParameters">If the method fails validation, the missing parameters are provided for error printing</param>
        /// <returns></returns>
        private static bool ValidateDiagnosticMethodArguments(ParameterInfo[] parameters, out List<string> missingParameters)
        {
            // The list is created before the count check, so it is non-null even on the throwing
            // path.
            missingParameters = new List<string>();

            // Make sure that there are exactly 4 arguments to the diagnostic which include
            //   (ItemIds, DiagnosticArguments, Progress, CancelationToken)
            if (parameters.Length != 4)
            {
                // The exception escapes to the constructor's loop, where it is logged and the
                // method is skipped, so a wrong count never reaches the missingParameters message.
                throw new DtpException("The number of parameters on a diagnostic method must be 4");
            }

            int parameterIndex = 0;
            // The first parameter must be exactly List<string>, matching the list
            // RunDiagnosticAsync passes in.
            if (parameters.ElementAt(parameterIndex++).ParameterType != typeof(List<string>))
            {
                missingParameters.Add("List itemId");
            }

            // The second parameter may be IDiagnosticArguments itself or any type implementing it,
            // which lets a method declare its concrete argument class.
            if (parameters.ElementAt(parameterIndex).ParameterType != typeof(IDiagnosticArguments)
                && !parameters.ElementAt(parameterIndex).ParameterType.GetInterfaces()?.Contains(typeof(IDiagnosticArguments)) == true)
            {
                missingParameters.Add("IDiagnosticArguments arguments");
            }

            // The index is advanced separately because the check above reads the same position
            // twice.
            parameterIndex++;
            // The third and fourth parameters must match exactly, since Invoke passes the caller's
            // progress and token in those positions.
            if (parameters.ElementAt(parameterIndex++).ParameterType != typeof(IProgress<ProgressUpdate>))
            {
                missingParameters.Add("IProgress progress");
            }

            if (parameters.ElementAt(parameterIndex++).ParameterType != typeof(CancellationToken))
            {
                missingParameters.Add("CancellationToken cancellationToken");
            }

            // Valid only when all four positions matched.
            return !missingParameters.Any();
        }

        /// <summary>
        /// Add the diagnostic metadata to the diagnostic mapping so that we have it cached off
        /// </summary>
        /// <param name="diagnosticType">Type of the diagnostic yielded from the method</param>
        /// <param name="metadata">The metadata object</param>
        /// <param name="methodInfo">The current method info mapped to this diagnostic specification</param>
        private void RegisterDiagnosticMetadata(Type diagnosticType, IDiagnosticDatatypeMetadata metadata, MethodInfo methodInfo)
        {
            // The datatype GUID keys both the method map and the argument map.
            var diagnosticId = metadata.DatatypeId.Value;
            try
            {
                // Adds run in this order, and if one throws ArgumentException the later ones are
                // skipped.
                this._diagnosticMetadata.Add(diagnosticType, metadata);
                this._methodMap.Add(diagnosticId, methodInfo);
                this._diagnosticArguments.Add(diagnosticId, metadata.ArgumentType);
            }
            catch (ArgumentException)
            {
                // Entries already added are removed, so the maps are not left with a
                // half-registered diagnostic; the argument map is not touched because its add
                // comes last.
                this._diagnosticMetadata.Remove(diagnosticType);
                this._methodMap.Remove(diagnosticId);

                // Rethrowing as DtpException lets the constructor's filter catch it, log it and
                // skip the method.
                throw new DtpException($"Diagnostic metadata for type {diagnosticType} cannot be registered");
            }
        }

        /// <summary>
        /// Runs an action and logs any exception with the given message instead of letting it
        /// propagate, so the caller continues whether or not the action failed.
        /// </summary>
        public static void SafeInvoke(IDtpLog log, Action action, string error = "")
        {
            try
            {
                action.Invoke();
            }
            catch (Exception ex)
            {
                // The exception is logged together with the message; an empty message still logs
                // the exception.
                log.Error(ex, error);
            }
        }
    }
}

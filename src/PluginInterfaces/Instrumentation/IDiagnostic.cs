namespace Torritix.GalveVex.Common.PluginInterfaces.Instrumentation
{
    using Torritix.GalveVex.DiagnosticResults;
    using Torritix.GalveVex.Metadata;
    using Torritix.GalveVex.Sdk.Common;
    using Torritix.GalveVex.Sdk.Metadata;
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// A diagnostic plugin as its host drives it: the metadata of its diagnostics, the items it can
    /// test, and a run of one diagnostic by id.
    /// </summary>
    public interface IDiagnostic : IMetadataProducer<IDiagnosticDatatypeMetadata>
    {
        List<string> GetValidItemIds(CancellationToken token = default(CancellationToken));

        Task<List<IDiagnosticsDatatypeItem>> RunDiagnosticAsync(Guid diagnosticId, List<string> itemIDs, IDiagnosticArguments arguments, IProgress<ProgressUpdate> progress, CancellationToken cancellationToken);
    }
}

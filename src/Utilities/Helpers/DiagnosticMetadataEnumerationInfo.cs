using Torritix.GalveVex.Metadata;

namespace Torritix.GalveVex.Common.Utilities.Helpers;

/// <summary>
/// Pairs the metadata of a diagnostic datatype with the diagnostics supported for it.
/// </summary>
/// <param name="Metadata">The metadata of the diagnostic datatype.</param>
/// <param name="Supports">The supported diagnostics.</param>
public record DiagnosticMetadataEnumerationInfo(IDiagnosticDatatypeMetadata Metadata, DiagnosticSupport[] Supports);

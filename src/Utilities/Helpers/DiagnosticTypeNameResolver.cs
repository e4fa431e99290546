using Torritix.GalveVex.DiagnosticResults;
using Torritix.GalveVex.Sdk.Metadata;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Torritix.GalveVex.Common.Utilities.Helpers;

/// <summary>
/// Utility class that allows the name (or name and Id) of a diagnostic type to be determined given the Id of its metadata.
/// </summary>
/// <remarks>
/// The naming information is used to decorate log entries.
/// </remarks>
public static class DiagnosticTypeNameResolver
{
    private const string UnresolvedName = "UNKNOWN";

    /// <summary>
    /// The table is built on the first lookup and then reused; Lazy's default mode is thread-safe,
    /// so concurrent first calls build it only once.
    /// </summary>
    private static readonly Lazy<Dictionary<Guid, String>> _diagnosticTypeNames = new(() =>
    {
        var names = new Dictionary<Guid, string>();

        // Every exported type in the assembly that can be assigned to the metadata provider
        // interface is scanned, so each one needs a public parameterless constructor, or
        // CreateInstance throws.
        foreach (var datatypeType in typeof(FanDiagnosticResult).Assembly.ExportedTypes.ToList().Where(t => t.IsAssignableTo(typeof(IMetadataProvider<IDatatypeMetadata>))))
        {
            var provider = (IMetadataProvider<IDatatypeMetadata>)Activator.CreateInstance(datatypeType)!;
            // Add throws when two providers share a datatype Id, and the null-forgiving Value
            // throws when a provider has no Id; either failure stops the whole table from being
            // built.
            names.Add(provider.Metadata.DatatypeId!.Value, provider.Metadata.Name);
        }

        return names;
    });

    /// <summary>
    /// Gets the diagnostic type name for the given datatype Id.
    /// </summary>
    /// <param name="datatypeId">The datatype Id.</param>
    /// <returns>The name, or if no matching diagnostic type could be found, <c>UNKNOWN</c>.</returns>
    public static string GetName(Guid datatypeId) =>
        _diagnosticTypeNames.Value.TryGetValue(datatypeId, out var name)
            ? name
            : UnresolvedName;

    /// <summary>
    /// Gets the diagnostic type name and the datatype Id.
    /// </summary>
    /// <param name="datatypeId">The datatype Id.</param>
    /// <returns>The diagnostic type name and datatype Id, or <c>UNKNOWN ({datatypeId})</c>, if no matching diagnostic type could be found.</returns>
    public static string GetNameAndId(Guid datatypeId) =>
        $"{GetName(datatypeId)} ({datatypeId})";
}

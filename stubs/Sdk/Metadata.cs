// Stand-in for the platform SDK's datatype metadata (Torritix.GalveVex.Sdk.Metadata,
// Torritix.GalveVex.Metadata), written from the library's calls, with one plain metadata class.
using Torritix.GalveVex.Sdk.Common;
using Torritix.GalveVex.Sdk.Common.Identifiers;

namespace Torritix.GalveVex.Sdk.Metadata
{
    public interface IDatatypeMetadata
    {
        string Name { get; }

        DatatypeId DatatypeId { get; }
    }

    /// <summary>
    /// Implemented by a datatype that describes itself; covariant, so a provider of a derived
    /// metadata is found as a provider of <see cref="IDatatypeMetadata"/>.
    /// </summary>
    public interface IMetadataProvider<out T>
    {
        T Metadata { get; }
    }

    /// <summary>
    /// Implemented by a plugin that publishes the metadata of the datatypes it produces.
    /// </summary>
    public interface IMetadataProducer<T>
    {
        IEnumerable<T> GetDatatypeMetadata();
    }
}

namespace Torritix.GalveVex.Metadata
{
    using Torritix.GalveVex.Sdk.Metadata;

    public enum CommodityType
    {
        Undefined,
        Fan,
        Processor,
        Storage,
    }

    /// <summary>
    /// One runnable script of a diagnostic, named by its arguments.
    /// </summary>
    public record DiagnosticScript(IDiagnosticArguments Argument);

    /// <summary>
    /// A sub-test that a host asks a diagnostic to run.
    /// </summary>
    public class SubTestInfo
    {
        public string Key { get; set; }
    }

    public interface IDiagnosticDatatypeMetadata : IDatatypeMetadata
    {
        Guid PluginId { get; set; }

        Version PluginVersion { get; set; }

        Version Version { get; }

        CommodityType CommodityType { get; }

        Type ArgumentType { get; }

        Type DiagnosticTypeType { get; }

        IEnumerable<DiagnosticScript> GetSupportedScripts();

        IEnumerable<Enum> GetSupportedDiagnosticTypes();
    }

    public class DiagnosticDatatypeMetadata : IDiagnosticDatatypeMetadata
    {
        public string Name { get; set; }

        public DatatypeId DatatypeId { get; set; }

        public Guid PluginId { get; set; }

        public Version PluginVersion { get; set; }

        public Version Version { get; set; }

        public CommodityType CommodityType { get; set; }

        public Type ArgumentType { get; set; }

        public Type DiagnosticTypeType { get; set; }

        public List<DiagnosticScript> Scripts { get; set; } = new();

        public IEnumerable<DiagnosticScript> GetSupportedScripts() => Scripts;

        public IEnumerable<Enum> GetSupportedDiagnosticTypes() => Scripts.Select(s => s.Argument.DiagnosticType).Distinct();
    }
}

// Stand-in for the platform's fan diagnostic datatype (Torritix.GalveVex.DiagnosticResults): the
// message comes from fan_diagnostic_result.proto; this part gives its metadata, its arguments and
// its diagnostic types.
using Torritix.GalveVex.Metadata;
using Torritix.GalveVex.Sdk.Common;
using Torritix.GalveVex.Sdk.Common.Identifiers;
using Torritix.GalveVex.Sdk.Metadata;

namespace Torritix.GalveVex.DiagnosticResults
{
    public enum FanDiagnosticType
    {
        Quick,
        Extended,
        Stress,
    }

    public class FanDiagnosticArguments : IDiagnosticArguments
    {
        public Enum DiagnosticType { get; set; } = FanDiagnosticType.Quick;
    }

    public sealed partial class FanDiagnosticResult : IMetadataProvider<IDiagnosticDatatypeMetadata>
    {
        public static readonly Guid Id = new("5f0c2a7e-3b9d-4c1e-8a64-2d7b9e51f0a3");

        /// <summary>
        /// A new record each time, since a plugin stamps its own id and version onto it.
        /// </summary>
        public IDiagnosticDatatypeMetadata Metadata => new DiagnosticDatatypeMetadata
        {
            Name = nameof(FanDiagnosticResult),
            DatatypeId = new DatatypeId(Id),
            Version = new Version(1, 0),
            CommodityType = CommodityType.Fan,
            ArgumentType = typeof(FanDiagnosticArguments),
            DiagnosticTypeType = typeof(FanDiagnosticType),
            Scripts =
            {
                new DiagnosticScript(new FanDiagnosticArguments { DiagnosticType = FanDiagnosticType.Quick }),
                new DiagnosticScript(new FanDiagnosticArguments { DiagnosticType = FanDiagnosticType.Extended }),
            },
        };
    }
}
